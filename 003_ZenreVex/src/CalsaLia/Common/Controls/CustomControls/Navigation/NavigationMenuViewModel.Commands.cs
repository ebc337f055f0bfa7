namespace ZenreVex.Common
{
    using System.Linq;
    using global::Common;
    using ZenreVex.Import;
    using ZenreVex.Model;

    /// <summary>
    /// The navigation menu's commands, joined to the windows they open. The editors of HUDs and popups and the
    /// marked hands window are opened by their own parts of the class (NavigationMenuViewModel.*.cs).
    /// </summary>
    public partial class NavigationMenuViewModel
    {
        public NavigationMenuViewModel()
        {
            this.importStateProvider = Workflow.Get<ImportStateProvider>();

            this.OpenReportsCommand = new RelayCommand(this.OpenReportsExecute, this.CanOpenReports);
            this.OpenSessionsCommand = new RelayCommand(this.OpenSessionsExecute, this.CanOpenSessions);
            this.OpenConfigurationEditorCommand = new RelayCommand(this.OpenConfigurationEditorExecute);
            this.OpenRangeResearchWindowCommand = new RelayCommand(this.OpenRangeResearchWindowExecute);
            this.OpenFiltersEditorCommand = new RelayCommand(this.OpenEditor<Filter>);
            this.OpenBadgesEditorCommand = new RelayCommand(this.OpenEditor<Badge>);
            this.OpenExpressionStatsEditorCommand = new RelayCommand(this.OpenEditor<ExpressionStat>);
            this.OpenHudEditorCommand = new RelayCommand(() => this.OpenHudEditor());
            this.OpenPopupEditorCommand = new RelayCommand(() => this.OpenPopupEditor());
            this.OpenMarkedHandsCommand = new RelayCommand(() => this.OpenMarkedHands());
        }

        private void OpenEditor<T>() where T : MultiEntity
        {
            Workflow.Get<IMultiEntityEditorService<T>>().ShowEditor(Workflow.Get<Repository<T>>().ListObjects.FirstOrDefault());
        }

        partial void OpenHudEditor();

        partial void OpenPopupEditor();

        partial void OpenMarkedHands();
    }
}
