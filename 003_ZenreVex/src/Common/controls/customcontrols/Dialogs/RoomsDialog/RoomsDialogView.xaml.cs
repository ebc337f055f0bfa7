using System.Windows.Controls;

namespace ZenreVex.Common.Controls.CustomControls.Dialogs.RoomsDialog
{
    public partial class RoomsDialogView : UserControl
    {
    }
}
