using System.Windows;
using Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Tells a view model (a lazily loaded list of hands) that its view has loaded, so that it loads its first items;
    /// a list set on a view already loaded is told at once.
    /// </summary>
    public class LoadedObserverHelper
    {
        public static readonly DependencyProperty LoadedObserverProperty =
            DependencyProperty.RegisterAttached("LoadedObserver", typeof(ILoadedObserver),
                typeof(LoadedObserverHelper), new PropertyMetadata(null, OnObserverChanged));

        public static ILoadedObserver GetLoadedObserver(DependencyObject obj)
        {
            return (ILoadedObserver)obj.GetValue(LoadedObserverProperty);
        }

        public static void SetLoadedObserver(DependencyObject obj, ILoadedObserver value)
        {
            obj.SetValue(LoadedObserverProperty, value);
        }

        private static void OnObserverChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }
            FrameworkElement element = (FrameworkElement)d;
            if (element.IsLoaded)
            {
                ((ILoadedObserver)e.NewValue).OnLoaded();
            }
            else
            {
                element.Loaded += OnElementLoaded;
            }
        }

        private static void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            element.Loaded -= OnElementLoaded;
            GetLoadedObserver(element)?.OnLoaded();
        }
    }
}
