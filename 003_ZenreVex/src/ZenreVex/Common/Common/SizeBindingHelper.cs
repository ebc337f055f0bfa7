/*
 * Lets XAML bind to an element's rendered size. Setting Enabled to true subscribes to Loaded and
 * SizeChanged, and each event copies ActualWidth and ActualHeight into the Size attached property.
 */
using System.Windows;

namespace ZenreVex.Common
{
  public class SizeBindingHelper
  {
    public static readonly DependencyProperty EnabledProperty = DependencyProperty.RegisterAttached(
      "Enabled", typeof(bool), typeof(SizeBindingHelper), new PropertyMetadata(false, Enabled_PropertyChanged));

    /// <summary>
    /// Size stays at its default of 0 by 0 until the first Loaded or SizeChanged event.
    /// </summary>
    public static readonly DependencyProperty SizeProperty = DependencyProperty.RegisterAttached(
      "Size", typeof (Size), typeof (SizeBindingHelper), new PropertyMetadata(default(Size)));

    public static bool GetEnabled(DependencyObject obj)
    {
      return (bool)obj.GetValue(EnabledProperty);
    }

    public static void SetEnabled(DependencyObject obj, bool value)
    {
      obj.SetValue(EnabledProperty, value);
    }

    public static Size GetSize(DependencyObject obj)
    {
      return (Size)obj.GetValue(SizeProperty);
    }

    public static void SetSize(DependencyObject obj, Size value)
    {
      obj.SetValue(SizeProperty, value);
    }

    private static void Enabled_PropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
    {
      // The direct cast means Enabled only works on FrameworkElements; any other object throws
      // here.
      FrameworkElement el = ((FrameworkElement)(dependencyObject));

      // Only a change to true subscribes. Setting Enabled to false later does not remove the
      // handlers.
      if ((bool)eventArgs.NewValue)
      {
        el.SizeChanged += (s, e1) => SetSize(el, new Size(el.ActualWidth, el.ActualHeight));
        // Loaded supplies the first value; for example, an element laid out at 200 by 100 gets
        // Size (200, 100).
        el.Loaded += (s, e1) => SetSize(el, new Size(el.ActualWidth, el.ActualHeight));
      }
    }
  }
}
