/*
 * Protobuf-serialized record of the report filter state: a custom filter, the active filter file
 * path and a list of recent filter file paths.
 */
using Common;

namespace ZenreVex.DataView.Reports
{
    /// <summary>
    /// Info related to current filters state
    /// </summary>
    [ProtoBuf.ProtoContract]
    public partial class ReportFiltersStateInfo
    {
        [ProtoBuf.ProtoMember(1)]
        public ReportFilter CustomFilter;
        [ProtoBuf.ProtoMember(2)]
        public string        ActiveFilterFile;
        [ProtoBuf.ProtoMember(3)]
        public System.Collections.Generic.List<string> LastFiltersFiles;
    }
}
