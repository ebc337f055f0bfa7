using System;

namespace ZenreVex.FilterEditor
{
    public partial class FilterEditorWindow
    {
        /// <summary>
        /// The filter editor: the filters' tree (in the width last dragged to), the selected filter's view and its test.
        /// </summary>
        public FilterEditorWindow()
        {
            InitializeComponent();
            FiltersTreeView.MaxWidth = Math.Max(filtersPanelMinWidth, ConfigFilterEditorWindow.I.FiltersTreeWidth);
        }
    }
}
