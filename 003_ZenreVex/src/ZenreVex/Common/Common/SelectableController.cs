/*
 * Attached properties that hook mouse-button handlers onto UI elements and turn a press into a
 * selection request. On a press, the handler gathers selection scopes from the data contexts
 * around the clicked element and finds the selectable item under the pointer. It then offers the
 * request to each scope in turn until one marks it handled. The handled event's args are kept in
 * shared static state, so the same routed event is not processed again at other enabled elements.
 */
using Common;
using ZenreVex.Model;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ZenreVex.Common
{
  public class SelectableController
  {
    public static readonly DependencyProperty EnabledProperty = DependencyProperty.RegisterAttached(
      "Enabled", typeof(bool), typeof(SelectableController), new PropertyMetadata(false, Enabled_PropertyChanged));

    public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.RegisterAttached(
      "IsSelected", typeof(bool), typeof(SelectableController), new PropertyMetadata(false));

    public static readonly DependencyProperty ToSelectOnRightClickProperty = DependencyProperty.RegisterAttached(
      "ToSelectOnRightClick", typeof(bool), typeof(SelectableController), new PropertyMetadata(false));

    public static readonly DependencyProperty EnableByBubbleProperty = DependencyProperty.RegisterAttached(
      "EnableByBubble", typeof(bool), typeof(SelectableController), new PropertyMetadata(false, EnableByBubble_PropertyChanged));

    /// <summary>
    /// Holds the args of the last event a scope handled. The same args object travels through every
    /// element on the route, so a reference match means this press was already dealt with.
    /// </summary>
    private static MouseButtonEventArgs _lastEventArgs;

    public static bool GetEnabled(DependencyObject obj)
    {
      return (bool)obj.GetValue(EnabledProperty);
    }

    public static void SetEnabled(DependencyObject obj, bool value)
    {
      obj.SetValue(EnabledProperty, value);
    }

    public static bool GetIsSelected(DependencyObject obj)
    {
      return (bool)obj.GetValue(IsSelectedProperty);
    }

    public static void SetIsSelected(DependencyObject obj, bool value)
    {
      obj.SetValue(IsSelectedProperty, value);
    }

    public static bool GetToSelectOnRightClick(DependencyObject obj)
    {
      return (bool)obj.GetValue(ToSelectOnRightClickProperty);
    }

    public static void SetToSelectOnRightClick(DependencyObject obj, bool value)
    {
      obj.SetValue(ToSelectOnRightClickProperty, value);
    }

    public static bool GetEnableByBubble(DependencyObject obj)
    {
      return (bool)obj.GetValue(EnableByBubbleProperty);
    }

    public static void SetEnableByBubble(DependencyObject obj, bool value)
    {
      obj.SetValue(EnableByBubbleProperty, value);
    }

    /// <summary>
    /// Hooks the bubbling events rather than the preview ones, so the handler runs after the
    /// element's children have seen the press.
    /// </summary>
    private static void EnableByBubble_PropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
    {
      ((UIElement)(dependencyObject)).MouseLeftButtonDown += Grid_PreviewMouseLeftButtonDown;
      ((UIElement)(dependencyObject)).MouseRightButtonDown += Control_With_ToSelectOnRightClickProperty_MouseLeftButtonDown;
    }

    /// <summary>
    /// Hooks the tunnelling preview events, so the handler runs before descendants handle the
    /// press.
    /// </summary>
    private static void Enabled_PropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
    {
      ((UIElement)dependencyObject).PreviewMouseLeftButtonDown += Grid_PreviewMouseLeftButtonDown;
      ((UIElement)dependencyObject).PreviewMouseRightButtonDown += Control_With_ToSelectOnRightClickProperty_MouseLeftButtonDown;
    }

    /// <summary>
    /// A right-button press goes through selection only if the element that raised it has
    /// ToSelectOnRightClick set to true.
    /// </summary>
    private static void Control_With_ToSelectOnRightClickProperty_MouseLeftButtonDown(object sender, MouseButtonEventArgs eventArgs)
    {
      if (GetToSelectOnRightClick(sender as DependencyObject))
        Grid_PreviewMouseLeftButtonDown(sender, eventArgs);
    }

    private static void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs eventArgs)
    {
      // The search starts from the original source when it is a FrameworkElement, and falls back
      // to the sender otherwise.
      List<ISelectionScope> selectionScopes = (eventArgs.OriginalSource as FrameworkElement ?? sender as FrameworkElement).FindAllParentsDataContexts<ISelectionScope>();
      // If the clicked element's own data context is a scope, it goes first in the list, so it is
      // asked before the others.
      if (((eventArgs.OriginalSource as FrameworkElement)?.DataContext as ISelectionScope) != null)
        selectionScopes.Insert(0, ((FrameworkElement)eventArgs.OriginalSource).DataContext as ISelectionScope);

      foreach (ISelectionScope selectionScope in selectionScopes)
      {
        if (_lastEventArgs == eventArgs)
          continue;

        object source = eventArgs.OriginalSource is UIElement ? eventArgs.OriginalSource : sender;

        // Find selectable item by traversing up the tree
        ISelectable selectable = source as ISelectable ?? (source as UIElement).FindParentsDataContext<ISelectable>();
        if (selectable == null)
          continue;

        // The found item must be the sender's own data context, compared by reference, so an
        // enabled ancestor ignores presses on items it does not own.
        if (selectable != ((FrameworkElement)sender).DataContext)
          continue;

        // The modifier checks use exact equality, so Ctrl alone gives (true, false) but Ctrl+Shift
        // gives (false, false).
        SelectionInitiatedArgs args = new SelectionInitiatedArgs(selectable, Keyboard.Modifiers == ModifierKeys.Control, 
          Keyboard.Modifiers == ModifierKeys.Shift, Mouse.RightButton == MouseButtonState.Pressed);
        selectionScope.OnSelectionInitiated(args);

        // The first scope that sets Handled ends the loop, and later scopes are never asked.
        if (args.Handled)
        {
          _lastEventArgs = eventArgs;
          break;
        }
      }
    }
  }
}
