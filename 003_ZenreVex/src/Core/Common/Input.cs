/*
 * Lets a WPF element hand its key presses to an IKeyboardScope attached to it. Setting the
 * attached property to a non-null scope makes the element focusable and focuses it on mouse down.
 * It then passes unhandled key presses to the scope, and the event is marked handled when the
 * scope returns true. A null value attaches nothing.
 */
namespace ZenreVex.Common
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class KeyboardScopeHelper
    {
        public static readonly DependencyProperty KeyboardScopeProperty = DependencyProperty.RegisterAttached(
            "KeyboardScope",
            typeof(IKeyboardScope),
            typeof(KeyboardScopeHelper),
            new PropertyMetadata(null, KeyboardScopePropertyChanged));

        /// <summary>
        /// Shared by all scoped elements. A bubbling MouseDown hands the same args object to each
        /// ancestor, so only the innermost scoped element under the click takes focus.
        /// </summary>
        private static MouseButtonEventArgs _mouseButtonEventArgs;

        public static IKeyboardScope GetKeyboardScope(DependencyObject obj)
        {
            return (IKeyboardScope)obj.GetValue(KeyboardScopeProperty);
        }

        public static void SetKeyboardScope(DependencyObject obj, IKeyboardScope value)
        {
            obj.SetValue(KeyboardScopeProperty, value);
        }

        private static void KeyboardScopePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }

            var el = (UIElement)o;
            el.Focusable = true;

            el.MouseDown += (s, e1) =>
            {
                if (e1 != _mouseButtonEventArgs)
                {
                    _mouseButtonEventArgs = e1;
                    Keyboard.Focus(el);
                }
            };

            el.KeyDown += (s, e1) =>
            {
                if (e1.Handled)
                {
                    return;
                }

                // Keys typed in a text box stay with it instead of reaching the scope.
                if (e1.OriginalSource is TextBox)
                {
                    return;
                }

                var scope = GetKeyboardScope(el);
                if (scope != null && scope.OnKeyPressed(e1))
                {
                    e1.Handled = true;
                }
            };
        }
    }
}
