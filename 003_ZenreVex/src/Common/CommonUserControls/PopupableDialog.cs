using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Place in a dialog view where the dialog's content is shown.
    /// </summary>
    public class PopupableDialog : ContentControl
    {
    }
}
