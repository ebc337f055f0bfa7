namespace ZenreVex.DataView.Reports
{
    public partial class ReportFiltersStateInfo
    {
        /// <summary>
        /// No filter files used yet. Protobuf fills the list it finds here, so a state saved with no last filters loads with an empty list, not null.
        /// </summary>
        public ReportFiltersStateInfo()
        {
            LastFiltersFiles = new System.Collections.Generic.List<string>();
        }
    }
}
