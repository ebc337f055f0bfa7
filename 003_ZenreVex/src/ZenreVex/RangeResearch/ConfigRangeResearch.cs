/*
 * Holds one protobuf-serialized setting, a report popup profile id, reached through a shared
 * static instance.
 */
using Common;
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace ZenreVex.RangeResearch
{
    [ProtoContract]
    public class ConfigRangeResearch : SingleFileObject<ConfigRangeResearch>
    {
        private static ConfigRangeResearch _I;
        /// <summary>
        /// The instance is created and loaded on first read of I, and that same instance is
        /// returned afterward.
        /// </summary>
        public static ConfigRangeResearch I => _I ?? (_I = new ConfigRangeResearch().Load());

        [ProtoMember(1)] public int ReportPopupProfileId;
    }
}
