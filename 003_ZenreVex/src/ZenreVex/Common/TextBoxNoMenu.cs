/*
 * A TextBox that lets outside code pass key events into its protected OnKeyDown handling.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.Common
{
    public class TextBoxNoMenu : TextBox
    {
        public void PushOnKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
        }
    }
}
