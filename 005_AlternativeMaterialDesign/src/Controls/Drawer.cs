using System.Windows;
using System.Windows.Controls;

namespace ObteTia.Controls
{
    /// <summary>
    /// Navigation drawer: shows its content while it is opened
    /// </summary>
    public class Drawer : ContentControl
    {
        public static readonly DependencyProperty IsOpenedProperty =
            DependencyProperty.Register("IsOpened", typeof(bool), typeof(Drawer), new PropertyMetadata(false));

        static Drawer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Drawer), new FrameworkPropertyMetadata(typeof(Drawer)));
        }

        public bool IsOpened
        {
            get { return (bool)GetValue(IsOpenedProperty); }
            set { SetValue(IsOpenedProperty, value); }
        }
    }
}
