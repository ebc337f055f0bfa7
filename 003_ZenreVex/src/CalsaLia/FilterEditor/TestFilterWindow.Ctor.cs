namespace ZenreVex.FilterEditor
{
    public partial class TestFilterWindow
    {
        public TestFilterWindow()
        {
            InitializeComponent();
        }
    }
}
