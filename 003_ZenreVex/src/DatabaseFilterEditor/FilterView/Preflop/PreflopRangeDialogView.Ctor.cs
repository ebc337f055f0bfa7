namespace ZenreVex.FilterEditor
{
    public partial class PreflopRangeDialogView
    {
        public PreflopRangeDialogView()
        {
            InitializeComponent();
        }
    }
}
