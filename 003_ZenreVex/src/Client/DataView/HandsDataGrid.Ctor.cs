namespace ZenreVex.DataView
{
    public partial class HandsDataGrid
    {
        public HandsDataGrid()
        {
            InitializeComponent();
        }
    }
}
