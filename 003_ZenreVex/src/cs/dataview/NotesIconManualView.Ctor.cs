namespace ZenreVex.DataView
{
    public partial class NotesIconManualView
    {
        public NotesIconManualView()
        {
            InitializeComponent();
        }
    }
}
