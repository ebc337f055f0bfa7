/*
 * Shows a HandView for the hand in HandViewProps. It creates the view when the template is
 * applied, and again on Loaded if Content is still empty. Nothing is shown while HandViewProps or
 * its Hand is null.
 */
using System.Windows;
using System.Windows.Controls;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    public class HandViewContainer : ContentControl
    {
        public static readonly DependencyProperty HandViewPropsProperty =
            DependencyProperty.Register("HandViewProps", typeof(HandViewProps), typeof(
                HandViewContainer), new PropertyMetadata(null));

        public HandViewProps HandViewProps
        {
            get => (HandViewProps)GetValue(HandViewPropsProperty);
            set => SetValue(HandViewPropsProperty, value);
        }

        public HandViewContainer()
        {
            Loaded += HandViewContainer_Loaded;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var hand = HandViewProps?.Hand;
            if (hand != null)
                Content = new HandView(HandViewProps);
        }

        private void HandViewContainer_Loaded(object sender, RoutedEventArgs e)
        {
            // Skips this step when OnApplyTemplate has already set a view, so each container
            // builds its HandView only once.
            if (Content != null)
                return;
            var hand = HandViewProps?.Hand;
            if (hand != null)
                Content = new HandView(HandViewProps);
        }
    }
}
