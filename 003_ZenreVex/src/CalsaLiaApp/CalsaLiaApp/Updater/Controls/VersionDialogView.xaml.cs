namespace ZenreVex
{
    /// <summary>
    /// Interaction logic for VersionDialogView.xaml
    /// </summary>
    public partial class VersionDialogView
    {
        public VersionDialogView() : base()
        {
            this.InitializeComponent();
        }
    }
}
