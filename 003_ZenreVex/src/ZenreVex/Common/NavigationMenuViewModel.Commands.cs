namespace ZenreVex.Common
{
    using System.Linq;
    using global::Common;
    using ZenreVex.Import;
    using ZenreVex.MarkedHands;
    using ZenreVex.Model;
    using ZenreVex.PopupHudEditor;

    /// <summary>
    /// The navigation menu's commands, joined to the windows they open.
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
            this.OpenHudEditorCommand = new RelayCommand(this.OpenHudEditor);
            this.OpenPopupEditorCommand = new RelayCommand(this.OpenPopupEditor);
            this.OpenMarkedHandsCommand = new RelayCommand(MarkedHandsService.OpenMarkedHandsWindow);
        }

        private void OpenEditor<T>() where T : MultiEntity
        {
            Workflow.Get<IMultiEntityEditorService<T>>().ShowEditor(Workflow.Get<Repository<T>>().ListObjects.FirstOrDefault());
        }

        // the editors open the profile they had selected last (they save it); the first one when it is gone

        private void OpenHudEditor()
        {
            var profile = Workflow.Get<Repository<HudProfile>>().ListObjects.FirstOrDefault(x => x.Id == ConfigPopupHudEditor.I.LastSelectedHudProfileId);
            new EditorWindow { DataContext = new HudEditorViewModel(profile) }.SetToOpenNearMouseToFitMonitor(0d, 0d).Show();
        }

        private void OpenPopupEditor()
        {
            var profile = Workflow.Get<Repository<PopupProfile>>().ListObjects.FirstOrDefault(x => x.Id == ConfigPopupHudEditor.I.LastSelectedPopupProfileId);
            new EditorWindow { DataContext = new PopupEditorViewModel(profile) }.SetToOpenNearMouseToFitMonitor(0d, 0d).Show();
        }
    }
}
