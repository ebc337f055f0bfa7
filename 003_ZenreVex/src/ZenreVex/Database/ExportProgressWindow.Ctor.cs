namespace ZenreVex.Database
{
    public partial class ExportProgressWindow
    {
        public ExportProgressWindow()
        {
            InitializeComponent();
        }
    }
}
