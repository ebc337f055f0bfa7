/*
 * Holds one protobuf-serializable string behind a lazily created shared instance.
 */
using System;
using Common;
using Common.FileLocker;
using ProtoBuf;

namespace ZenreVex.Config
{
    [Serializable]
    [ProtoContract]
    public class ConfigBetaSerial : SingleFileObject<ConfigBetaSerial>
    {
        [ProtoMember(1)]
        public string BetaSerial;

        private static ConfigBetaSerial instance;

        /// <summary>
        /// The first access stores the result of Load on a new object, and later reads reuse it.
        /// </summary>
        public static ConfigBetaSerial I => instance ?? (instance = new ConfigBetaSerial().Load());
    }
}
