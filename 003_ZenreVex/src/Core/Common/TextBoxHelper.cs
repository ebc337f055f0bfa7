/*
 * Two attached properties for text boxes. The first, when set true, makes a left mouse press in
 * the box select its enclosing list item. The second selects all text and focuses the box, waiting
 * for the Loaded event if needed. It clears itself when focus leaves, so setting it true again
 * repeats the effect.
 */
namespace ZenreVex.Common
{
    using System.Windows;
    using System.Windows.Controls;
    using global::Common;

    public class TextBoxHelper
    {
        public static readonly DependencyProperty SelectParentItemOnClickProperty = DependencyProperty.RegisterAttached(
        "SelectParentItemOnClick",
        typeof(bool),
        typeof(TextBoxHelper),
        new PropertyMetadata(false, OnSelectParentItemOnClickOptionChanged));

        public static bool GetSelectParentItemOnClick(DependencyObject obj)
        {
            return (bool)(obj).GetValue(SelectParentItemOnClickProperty);
        }

        public static void SetSelectParentItemOnClick(DependencyObject obj, bool value)
        {
            (obj).SetValue(SelectParentItemOnClickProperty, value);
        }

        private static void OnSelectParentItemOnClickOptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool) e.NewValue)
            {
                var textbox = (TextBox)d;

                // The enclosing list item is looked up once, when the property turns true; if the
                // box is not inside a list item at that moment, the captured null stays and
                // presses select nothing.
                var parentListBoxItem = textbox.FindParent<ListBoxItem>();

                // A preview handler runs before the text box handles the press itself, so the item
                // is selected whichever part of the box is clicked.
                textbox.PreviewMouseLeftButtonDown += (s, e1) =>
                {
                    if (parentListBoxItem != null)
                    {
                        parentListBoxItem.IsSelected = true;
                    }
                };
            }
        }

        public static readonly DependencyProperty IsSelecetedAndFocusedProperty = DependencyProperty.RegisterAttached(
        "IsSelecetedAndFocused",
        typeof(bool),
        typeof(TextBoxHelper),
        new PropertyMetadata(false, OnIsSelecetedAndFocusedOptionChanged));

        public static bool GetIsSelecetedAndFocused(DependencyObject obj)
        {
            return (bool)(obj).GetValue(IsSelecetedAndFocusedProperty);
        }

        public static void SetIsSelecetedAndFocused(DependencyObject obj, bool value)
        {
            (obj).SetValue(IsSelecetedAndFocusedProperty, value);
        }

        private static void OnIsSelecetedAndFocusedOptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textbox = (TextBox)d;

            if ((bool)e.NewValue)
            {
                // Selecting and focusing an unloaded box would not take effect, so the work moves
                // to Loaded.
                if (!textbox.IsLoaded)
                {
                    textbox.Loaded += Textbox_Loaded;
                }
                else
                {
                    textbox.SelectAll();
                    textbox.Focus();
                    textbox.LostFocus += Textbox_LostFocus;
                }
            }
        }

        private static void Textbox_Loaded(object sender, RoutedEventArgs e)
        {
            var textbox = (TextBox)sender;
            // Unsubscribing first makes each deferred request run only once.
            textbox.Loaded -= Textbox_Loaded;
            // The property is checked again because it may have been cleared between the request
            // and loading.
            if (GetIsSelecetedAndFocused(textbox))
            {
                textbox.SelectAll();
                textbox.Focus();
                textbox.LostFocus += Textbox_LostFocus;
            }
        }

        private static void Textbox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textbox = (TextBox)sender;
            textbox.LostFocus -= Textbox_LostFocus;
            // Resetting to false is what lets a later true reach the changed callback; without it,
            // a second true would be no change and nothing would happen.
            SetIsSelecetedAndFocused(textbox, false);
        }
    }
}
