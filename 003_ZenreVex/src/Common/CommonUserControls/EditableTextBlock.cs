using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.Common
{
    /// <summary>
    /// Text shown read-only until double-clicked, then edited in place until it loses focus or Enter is pressed.
    /// </summary>
    public class EditableTextBlock : TextBox
    {
        public EditableTextBlock()
        {
            IsReadOnly = true;
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            IsReadOnly = false;
            SelectAll();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Enter)
                IsReadOnly = true;
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            IsReadOnly = true;
        }
    }
}
