namespace ZenreVex.Common
{
    public partial class TableSizeSelectionGridView
    {
        /// <summary>The grid on which the size of a new table is picked (its view model is its data context).</summary>
        public TableSizeSelectionGridView()
        {
            InitializeComponent();
        }
    }
}
