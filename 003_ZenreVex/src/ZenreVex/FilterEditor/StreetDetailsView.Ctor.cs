namespace ZenreVex.FilterEditor
{
    public partial class StreetDetailsView
    {
        public StreetDetailsView()
        {
            InitializeComponent();
        }
    }
}
