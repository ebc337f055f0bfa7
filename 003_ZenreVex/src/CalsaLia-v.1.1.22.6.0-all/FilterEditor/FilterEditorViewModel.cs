/*
 * Extends the multi-entity filter editor with a collapsible filters panel, a test command for the
 * selected filter and an OK rule. Each collapse toggle is written to the ConfigFilterEditorWindow
 * singleton and saved.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using System.Windows.Input;

namespace ZenreVex.FilterEditor
{
    public partial class FilterEditorViewModel : MultiEntityEditorViewModel<Filter, FilterViewModel>
    {
        private bool isFiltersPanelCollapsed;
        private ICommand switchIsCollapsedFiltersCommand;

        public bool IsFiltersPanelCollapsed
        {
            get { return isFiltersPanelCollapsed; }
            set
            {
                isFiltersPanelCollapsed = value;
                RaisePropertyChanged( "IsFiltersPanelCollapsed" );
            }
        }

        public ICommand SwitchIsCollapsedFiltersCommand
        {
            get { return switchIsCollapsedFiltersCommand; }
            set { switchIsCollapsedFiltersCommand = value; }
        }

        public ICommand TestCommand
        {
            // A new RelayCommand is built on each read. It is enabled only while a filter is
            // selected and passes GetModel a CloneByProto copy of that filter's model.
            get { return new RelayCommand( () => TestFilterSevice.ShowTest( EntitiesPool.SelectedItem?.GetModel( EntitiesPool.SelectedItem.Model.CloneByProto() ) ), () => EntitiesPool.SelectedItem != null ); }
        }

        public override bool OnOkCanExecute()
        {
            if ( !IsInDialogMode )
                return false;
            // && binds tighter than ||, so OK is refused when nothing is selected or when all
            // three panels are default. A non-default preflop hand detail alone enables OK.
            if ( EntitiesPool.SelectedItem == null || EntitiesPool.SelectedItem.ActionTab.IsDefault && EntitiesPool.SelectedItem.HandStrengthTab.ExpressionPanelPanel.IsDefault && EntitiesPool.SelectedItem.PreflopTab.HandDetails.IsDefault )
                return false;
            return true;
        }

        private void SwitchIsCollapsedFilters()
        {
            IsFiltersPanelCollapsed = !IsFiltersPanelCollapsed;
            // The new state is saved on every switch, so it persists.
            ConfigFilterEditorWindow.I.IsFitersTreeCollapsed = IsFiltersPanelCollapsed;
            ConfigFilterEditorWindow.I.Save();
        }
    }
}
