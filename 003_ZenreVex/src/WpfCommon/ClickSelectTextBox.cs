/*
 * Two static handlers: one makes a click give a text box focus, the other selects all of a text
 * box's text when it gets keyboard focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ZenreVex.Common
{
    public class ClickSelectTextBox : TextBox
    {
        private static void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Walks up the visual tree from the clicked element to the nearest TextBox; a box
            // without keyboard focus is focused and the click marked handled, while a focused box
            // gets the click normally.
            DependencyObject parent = e.OriginalSource as UIElement;
            while (parent != null)
            {
                if (parent is TextBox)
                {
                    TextBox parentObjText = (TextBox) parent;
                    if (!parentObjText.IsKeyboardFocusWithin)
                    {
                        parentObjText.Focus();
                        e.Handled = true;
                    }
                    break;
                }
                parent = VisualTreeHelper.GetParent(parent);
            }
        }

        private static void OnGotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // Uses OriginalSource, so text is selected only when the focused element itself is a
            // TextBox.
            TextBox textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }
    }
}
