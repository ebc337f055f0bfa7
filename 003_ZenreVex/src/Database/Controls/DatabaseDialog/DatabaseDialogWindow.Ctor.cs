namespace ZenreVex.Database
{
    public partial class DatabaseDialogWindow
    {
        public DatabaseDialogWindow()
        {
            InitializeComponent();
        }
    }
}
