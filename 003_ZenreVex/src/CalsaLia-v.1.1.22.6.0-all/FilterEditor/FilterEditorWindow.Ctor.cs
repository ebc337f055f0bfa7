namespace ZenreVex.FilterEditor
{
    public partial class FilterEditorWindow
    {
        public FilterEditorWindow()
        {
            InitializeComponent();
        }
    }
}
