/*
 * Builds the statistics popup content from two dependency properties, Data and Context, which
 * share one change callback. A change made before the control is loaded waits for the Loaded
 * event, and a later change rebuilds the content at once. The build does nothing until both values
 * are set. It shows a text notice when the context has no popup profile, and otherwise turns a
 * MainPopupLogical into a visual tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    public class StatisticsViewDataContainer : ContentControl
    {
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(StatisticsViewData), typeof(StatisticsViewDataContainer),
                new PropertyMetadata(null, DataPropertyChanged));

        public static readonly DependencyProperty ContextProperty =
            DependencyProperty.Register("Context", typeof(StatisticsViewContext), typeof(StatisticsViewDataContainer),
                new PropertyMetadata(null, DataPropertyChanged));

        public StatisticsViewData Data
        {
            get => (StatisticsViewData)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        public StatisticsViewContext Context
        {
            get => (StatisticsViewContext)GetValue(ContextProperty);
            set => SetValue(ContextProperty, value);
        }

        private static void DataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var container = d as StatisticsViewDataContainer;

            container.OnDataChaged(e);
        }

        public void OnDataChaged(DependencyPropertyChangedEventArgs e)
        {
            // Before loading, the build waits for Loaded. That handler unsubscribes itself when it
            // runs, so a later Loaded event does not rebuild.
            if (!IsLoaded)
                Loaded += StatisticsViewDataContainer_Loaded;
            else
                SetupContent();
        }

        private void StatisticsViewDataContainer_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= StatisticsViewDataContainer_Loaded;
            SetupContent();
        }

        private void SetupContent()
        {
            // Data and Context may arrive in either order, so the content is built only once the
            // second one is set.
            if (Data == null)
                return;

            if (Context == null)
                return;

            if (Context.PopupProfile == null)
            {
                Content = new TextBlock {Text = "No Popup Profile"};
                return;
            }

            var logical = new MainPopupLogical(Data, Context, Context.PopupProfile);
            Content = ManualTreeHelper.BuildVisualTree(null, logical, null);
        }
    }
}
