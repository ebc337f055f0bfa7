/*
 * Defines an attached Enabled property that hooks mouse handlers onto the element it is set on. A
 * left-button press toggles IsSelected on the element's ISelectable DataContext. Entering another
 * hooked element while the button is held gives its model that same new state, so a drag paints a
 * selection. One static field holds the state for all elements.
 */
using Common;
using System.Windows;
using System.Windows.Input;
using ZenreVex.Common;

namespace ZenreVex.FilterEditor {
  public class PreflopDiagramSelectionController {
    public static readonly DependencyProperty EnabledProperty =
        DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(PreflopDiagramSelectionController),
            new PropertyMetadata(false, OnEnabledChanged));

    public static bool GetEnabled(DependencyObject obj) {
      return (bool)obj.GetValue(EnabledProperty);
    }

    public static void SetEnabled(DependencyObject obj, bool value) {
      obj.SetValue(EnabledProperty, value);
    }

    /// <summary>
    /// Runs on every change of Enabled, including a change to false, and adds the handlers each
    /// time; the element must be a UIElement.
    /// </summary>
    private static void OnEnabledChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
      var element = obj as UIElement;

      element.MouseEnter += OnElementMouseEnter;
      element.PreviewMouseLeftButtonDown += OnElementMouseLeftButtonDown;
    }

    private static bool reverseSelection;

    private static void OnElementMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      var element = sender as FrameworkElement;
      var scope = FindParent(element);

      var model = element.DataContext as ISelectable;
      // Stores the state the press produces: an unselected cell yields true, so cells dragged over
      // afterwards become selected.
      reverseSelection = !model.IsSelected;
      model.IsSelected = !model.IsSelected;
    }

    private static void OnElementMouseEnter(object sender, MouseEventArgs e) {
      if (Mouse.LeftButton == MouseButtonState.Pressed) {
        var element = sender as FrameworkElement;
        (element.DataContext as ISelectable).IsSelected = reverseSelection;
      }
    }

    private static ISelectionScope FindParent(UIElement child) {
      return (ISelectionScope)child.FindParent(x => x.Cast<FrameworkElement>().DataContext is ISelectionScope).Cast<FrameworkElement>().DataContext;
    }
  }
}
