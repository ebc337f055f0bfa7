using Common;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public partial class FilterEditorViewModel
    {
        public FilterEditorViewModel( Filter entity ) : base( entity, x => new FilterViewModel( x ) )
        {
            IsFiltersPanelCollapsed = ConfigFilterEditorWindow.I.IsFitersTreeCollapsed;
            SwitchIsCollapsedFiltersCommand = new RelayCommand( SwitchIsCollapsedFilters );
        }
    }
}
