namespace ZenreVex.DataView
{
    public partial class QuickNotesSettingsWindow
    {
        public QuickNotesSettingsWindow()
        {
            InitializeComponent();
        }
    }
}
