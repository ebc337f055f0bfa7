/*
 * Tracks which update version strings have already been run, using one lazily loaded shared
 * instance; callers check IsRunned, then call OnRunned, which appends the version and saves the
 * list at once.
 */
using Common;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex
{
    [Serializable]
    [ProtoContract]
    public class ConfigUpdates : SingleFileObject<ConfigUpdates>
    {
        private static ConfigUpdates _i;
        /// <summary>
        /// Loaded on first access, then reused.
        /// </summary>
        public static ConfigUpdates I => _i ?? (_i = new ConfigUpdates().Load());

        private List<string> m_VersionsRunned = new List<string>();

        [ProtoMember(1)]
        public List<string> VersionsRunned
        {
            get { return m_VersionsRunned; }
            set { m_VersionsRunned = value; }
        }

        public bool IsRunned(string updateVersion) => VersionsRunned.Contains(updateVersion);

        public void OnRunned(string updateVersion)
        {
            VersionsRunned.Add(updateVersion);
            Save();
        }
    }
}
