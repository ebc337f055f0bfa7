namespace ConvertFrom2_0Lib.Old
{
    public partial class Filter
    {
        public void CopyFrom(Filter obj)
        {
            this.Id = obj.Id;
            this.Name = obj.Name;
            this.IsBase = obj.IsBase;
            this.Streets = obj.Streets;
            this.GroupsIds = obj.GroupsIds;
            this.BoardGroupsIds = obj.BoardGroupsIds;
            this.HandStregth = obj.HandStregth;
            this.HandOptions = obj.HandOptions;
            this.Description = obj.Description;
            this.IsAutoDescription = obj.IsAutoDescription;
            this.BuildStatRules = obj.BuildStatRules;
            this.IsPostflopDiagramGroupsDefault = obj.IsPostflopDiagramGroupsDefault;
            this.IsBoardGroupsDefault = obj.IsBoardGroupsDefault;
            this.IsBetSizingGroupsDefault = obj.IsBetSizingGroupsDefault;
            this.BetSizing = obj.BetSizing;
        }
    }
}
