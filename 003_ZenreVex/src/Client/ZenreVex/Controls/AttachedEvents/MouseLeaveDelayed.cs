using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace ZenreVex.Common.Controls.AttachedEvents
{
    public class MouseLeaveDelayed
    {
        public static readonly RoutedEvent MouseLeaveDelayedEvent = EventManager.RegisterRoutedEvent(
            "MouseLeaveDelayed",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(MouseLeaveDelayed));

        public static readonly DependencyProperty DelayMsProperty = DependencyProperty.RegisterAttached(
            "DelayMs",
            typeof(int),
            typeof(MouseLeaveDelayed),
            new PropertyMetadata(150));

        public static readonly DependencyProperty EnabledProperty = DependencyProperty.RegisterAttached(
            "Enabled",
            typeof(bool),
            typeof(MouseLeaveDelayed),
            new PropertyMetadata(false, OnEnabledChanged));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddMouseLeaveDelayedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            SetEnabled(d, true);
            if (d is UIElement uiElement)
            {
                uiElement.AddHandler(MouseLeaveDelayedEvent, handler);
            }
            else if (d is ContentElement contentElement)
            {
                contentElement.AddHandler(MouseLeaveDelayedEvent, handler);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveMouseLeaveDelayedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            SetEnabled(d, false);
            if (d is UIElement uiElement)
            {
                uiElement.RemoveHandler(MouseLeaveDelayedEvent, handler);
            }
            else if (d is ContentElement contentElement)
            {
                contentElement.RemoveHandler(MouseLeaveDelayedEvent, handler);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetDelayMs(DependencyObject obj)
        {
            return (int)obj.GetValue(DelayMsProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetDelayMs(DependencyObject obj, int value)
        {
            obj.SetValue(DelayMsProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnabledProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(EnabledProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != e.NewValue)
            {
                if (d is UIElement uiElement && (bool)e.NewValue)
                {
                    uiElement.MouseLeave += OnMouseLeave;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static async void OnMouseLeave(object sender, MouseEventArgs e)
        {
            var uiElement = (UIElement)sender;
            await Task.Delay(GetDelayMs(uiElement));

            if (!uiElement.IsMouseOver)
            {
                uiElement.RaiseEvent(new RoutedEventArgs(MouseLeaveDelayedEvent));
            }
        }
    }
}
