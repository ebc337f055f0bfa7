namespace ZenreVex.FilterEditor
{
    public partial class HandDetailsView
    {
        public HandDetailsView()
        {
            InitializeComponent();
        }
    }
}
