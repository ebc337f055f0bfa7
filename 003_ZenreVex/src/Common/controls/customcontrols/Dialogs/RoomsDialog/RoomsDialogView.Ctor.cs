namespace ZenreVex.Common.Controls.CustomControls.Dialogs.RoomsDialog
{
    public partial class RoomsDialogView
    {
        public RoomsDialogView()
        {
            InitializeComponent();
        }
    }
}
