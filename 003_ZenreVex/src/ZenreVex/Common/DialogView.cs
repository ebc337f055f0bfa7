/*
 * A ContentControl that carries a second element, DialogContent, stored as a WPF dependency
 * property so it can be bound or styled; it defaults to null.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class DialogView : ContentControl
    {
        public static readonly DependencyProperty DialogContentProperty;

        public FrameworkElement DialogContent
        {
            get { return (FrameworkElement)GetValue(DialogContentProperty); }
            set { SetValue(DialogContentProperty, value); }
        }

        public DialogView()
        {
        }

        static DialogView()
        {
          // The static constructor registers the property before any instance can call GetValue or
          // SetValue on it.
          DialogContentProperty = DependencyProperty.Register("DialogContent", typeof(FrameworkElement), typeof(DialogView), new PropertyMetadata(null));
        }
    }
}
