/*
 * Attached properties and one window extension that give popups and windows click and close
 * behaviour. CloseOnClick makes a Popup close on a left click. IsMainPopup and Player only store a
 * flag and a NicknameRoom for other code to read. ParentPopupClosedObserver waits for the
 * element's Loaded event, then finds the enclosing Popup and forwards its Closed event to the
 * observer. ToOpenMainPopupOnClickWithoutMove closes a window and opens the main statistics popup,
 * but only when the mouse has not moved before the click.
 */
using Common;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using System.Windows;
using System.Windows.Controls.Primitives;
using Popup = System.Windows.Controls.Primitives.Popup;

namespace ZenreVex.Common
{
  public static partial class PopupHelper
  {
    public static readonly DependencyProperty CloseOnClickProperty = DependencyProperty.RegisterAttached(
      "CloseOnClick", typeof(bool), typeof(PopupHelper), new PropertyMetadata(false, CloseOnClick_PropertyChanged));

    public static readonly DependencyProperty IsMainPopupProperty = DependencyProperty.RegisterAttached(
      "IsMainPopup", typeof(bool), typeof(PopupHelper), new PropertyMetadata(false));

    public static readonly DependencyProperty PlayerProperty =
      DependencyProperty.RegisterAttached(
        "Player",
        typeof(NicknameRoom),
        typeof(PopupHelper),
        new PropertyMetadata(default(NicknameRoom)));

    public static readonly DependencyProperty ParentPopupClosedObserverProperty =
      DependencyProperty.RegisterAttached(
        "ParentPopupClosedObserver",
        typeof(IParentPopupClosedObserver),
        typeof(PopupHelper),
        new PropertyMetadata(null, ParentPopupClosedObserver_PropertyChanged));

    public static bool GetCloseOnClick(DependencyObject obj)
    {
      return (bool)obj.GetValue(CloseOnClickProperty);
    }

    public static void SetCloseOnClick(DependencyObject obj, bool value)
    {
      obj.SetValue(CloseOnClickProperty, value);
    }

    public static bool GetIsMainPopup(DependencyObject obj)
    {
      return (bool)obj.GetValue(IsMainPopupProperty);
    }

    public static void SetIsMainPopup(DependencyObject obj, bool value)
    {
      obj.SetValue(IsMainPopupProperty, value);
    }

    public static NicknameRoom GetPlayer(DependencyObject obj)
    {
      return (NicknameRoom)obj.GetValue(PlayerProperty);
    }

    public static void SetPlayer(DependencyObject obj, NicknameRoom value)
    {
      obj.SetValue(PlayerProperty, value);
    }

    public static IParentPopupClosedObserver GetParentPopupClosedObserver(DependencyObject obj)
    {
      return (IParentPopupClosedObserver)obj.GetValue(ParentPopupClosedObserverProperty);
    }

    public static void SetParentPopupClosedObserver(DependencyObject obj, IParentPopupClosedObserver value)
    {
      obj.SetValue(ParentPopupClosedObserverProperty, value);
    }

    private static void ParentPopupClosedObserver_PropertyChanged(DependencyObject dependencyObject,
      DependencyPropertyChangedEventArgs eventArgs)
    {
      // Only a non-null observer starts the wiring. The load handler reads the property again, so
      // a value cleared before Loaded attaches nothing.
      if (eventArgs.NewValue != null)
        dependencyObject.Cast<FrameworkElement>().Loaded += ParentPopupClosedObserver_ElementLoaded;
    }

    private static void ParentPopupClosedObserver_ElementLoaded(object sender, RoutedEventArgs eventArgs)
    {
      FrameworkElement element = (FrameworkElement)sender;
      // The handler removes itself first, so a second Loaded on the same element does not add a
      // second Closed subscription to the popup.
      element.Loaded -= ParentPopupClosedObserver_ElementLoaded;
      // The Closed lambda looks up the observer each time the popup closes, so it reaches
      // whichever observer is set at that moment, not the one seen at load.
      if (GetParentPopupClosedObserver(element) != null)
        element.FindParent<Popup>().Closed += (_, __) => GetParentPopupClosedObserver(element).OnParentPopupClosed();
    }

    private static void CloseOnClick_PropertyChanged(DependencyObject dependencyObject,
      DependencyPropertyChangedEventArgs eventArgs)
    {
      // Only a true value wires the behaviour; setting false adds nothing.
      if (GetCloseOnClick(dependencyObject))
      {
        Popup popup = dependencyObject as Popup;
        // Any left button press inside the popup sets IsOpen to false.
        popup.MouseLeftButtonDown += (s, e1) => popup.IsOpen = false;
      }
    }

    /// <summary>
    /// Window will be closed and the main popup will be opened on MouseLeftButtonDown if mouse hasn't moved
    /// </summary>
    public static Window ToOpenMainPopupOnClickWithoutMove(this Window wnd, NicknameRoom player, GameTypeOption gameType,
      StatisticsViewContext context, Hand currentHand = null)
    {
      // Mouse-move monitoring has to be on before the handler below can get a meaningful answer
      // from GetMouseMovedOnce.
      wnd.SetToMonitorMouseMove(true);
      wnd.PreviewMouseLeftButtonDown += (s, e) =>
      {
        // If the mouse has moved at least once since monitoring began, a click here does nothing.
        if (!wnd.GetMouseMovedOnce())
        {
          // The window closes before the main popup is requested, so the two are not shown
          // together.
          wnd.Close();
          StatisticsPopupService.ShowMainPopup(player.Nickname, player.Room, gameType, context, currentHand, null,
            false);
        }
      };

      // Returning the same window lets callers chain this onto window creation.
      return wnd;
    }
  }
}
