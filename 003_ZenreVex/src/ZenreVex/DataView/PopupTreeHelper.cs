/*
 * Builds and tears down trees of hover popup windows in WPF. Attached properties link each opener
 * element to the popup it opened (ChildPopupWindow) and each popup back to its opener
 * (ParentElement), and they stamp the openers and windows of one tree with a shared Guid.
 * OnMouseHovered creates and shows a popup and hooks OnMouseLeavePopup to it through a delayed
 * mouse-leave event. OnMouseLeavePopup and OnMousLeaveRootElement hit-test what is now under the
 * mouse and either close a whole tree by its Guid or close only the chain of popups below one
 * window. Pinned windows are left open in both cases.
 */
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Common.Controls.AttachedEvents;
using System;
using System.Windows;
using System.Windows.Input;

namespace ZenreVex.DataView
{
    public class PopupTreeHelper
    {
        /// <summary>
        /// Tree id. The default Guid.Empty marks an object that belongs to no tree, and both
        /// SetGuid and ClosePopupsTree depend on that.
        /// </summary>
        public static readonly DependencyProperty GuidProperty = DependencyProperty.RegisterAttached("Guid", typeof(Guid), typeof(PopupTreeHelper), new FrameworkPropertyMetadata(Guid.Empty));
        public static readonly DependencyProperty ParentElementProperty = DependencyProperty.RegisterAttached("ParentElement", typeof(DependencyObject), typeof(PopupTreeHelper), new PropertyMetadata(null));
        /// <summary>
        /// Set on an opener element and on a window, it holds the popup most recently opened below
        /// it. Following it from window to window gives the chain that CloseAllChildPopups walks.
        /// </summary>
        public static readonly DependencyProperty ChildPopupWindowProperty = DependencyProperty.RegisterAttached("ChildPopupWindow", typeof(Window), typeof(PopupTreeHelper), new PropertyMetadata(null));
        /// <summary>
        /// Factory that OnMouseHovered calls. A null result cancels the opening, and if no factory
        /// is set, the call throws inside OnMouseHovered's try and the error is only logged.
        /// </summary>
        public static readonly DependencyProperty CreatePopupFuncProperty = DependencyProperty.RegisterAttached("CreatePopupFunc", typeof(Func<Window>), typeof(PopupTreeHelper), new PropertyMetadata(null));
        public static readonly DependencyProperty ParentDrawnElementProperty = DependencyProperty.RegisterAttached("ParentDrawnElement", typeof(object), typeof(PopupTreeHelper), new PropertyMetadata(null));
        public static readonly DependencyProperty MouseLocationWhenOpenedProperty = DependencyProperty.RegisterAttached("MouseLocationWhenOpened", typeof(Point), typeof(PopupTreeHelper), new PropertyMetadata(default(Point)));

        /// <summary>
        /// Base delay in milliseconds that the delayed closes in OnMousLeaveRootElement pass
        /// through GetDelayMs.
        /// </summary>
        public const int BaseClosingPopupsDelaysMs = 300;

        public static Point GetMouseLocationWhenOpened(DependencyObject obj)
        {
            return (Point)obj.GetValue(MouseLocationWhenOpenedProperty);
        }

        public static void SetMouseLocationWhenOpened(DependencyObject obj, Point value)
        {
            obj.SetValue(MouseLocationWhenOpenedProperty, value);
        }

        public static object GetParentDrawnElement(DependencyObject obj)
        {
            return obj.GetValue(ParentDrawnElementProperty);
        }

        public static void SetParentDrawnElement(DependencyObject obj, object value)
        {
            obj.SetValue(ParentDrawnElementProperty, value);
        }

        public static Func<Window> GetCreatePopupFunc(DependencyObject obj)
        {
            return (Func<Window>)obj.GetValue(CreatePopupFuncProperty);
        }

        public static void SetCreatePopupFunc(DependencyObject obj, Func<Window> value)
        {
            obj.SetValue(CreatePopupFuncProperty, value);
        }

        public static Guid GetGuid(DependencyObject obj)
        {
            return (Guid)obj.GetValue(GuidProperty);
        }

        public static void SetGuid(DependencyObject obj, Guid value)
        {
            obj.SetValue(GuidProperty, value);
        }

        public static DependencyObject GetParentElement(DependencyObject obj)
        {
            return (DependencyObject)obj.GetValue(ParentElementProperty);
        }

        public static void SetParentElement(DependencyObject obj, DependencyObject value)
        {
            obj.SetValue(ParentElementProperty, value);
        }

        public static Window GetChildPopupWindow(DependencyObject obj)
        {
            return (Window)obj.GetValue(ChildPopupWindowProperty);
        }

        public static void SetChildPopupWindow(DependencyObject obj, Window value)
        {
            obj.SetValue(ChildPopupWindowProperty, value);
        }

        public static void OnMouseHovered(object sender, RoutedEventArgs e)
        {
            try
            {
                var uiElement = (UIElement)sender;

                Window popupWindow = null;
                {
                    // An opener whose popup is still visible does not open a second one. A popup
                    // that has been closed is still referenced here, but because it is no longer
                    // visible it gets replaced.
                    if (GetChildPopupWindow(uiElement)?.IsVisible == true)
                        return;

                    popupWindow = GetCreatePopupFunc(uiElement)();
                    if (popupWindow == null)
                        return;

                    // Puts the opener and the new popup into the tree of the window that contains
                    // the opener, or starts a new tree if that window has none.
                    SetGuid(uiElement, popupWindow);
                    SetParentElement(popupWindow, uiElement);
                    SetChildPopupWindow(uiElement, popupWindow);
                    SetMouseLocationWhenOpened(popupWindow, MouseHelper.GetMousePositionOnScreen());
                }

                {
                    // Records the popup on the opener's window as well. This link chains nested
                    // popups window to window, so CloseAllChildPopups on a parent popup also
                    // reaches this one.
                    var popWndFF = uiElement.FindParentWindow();
                    if (popWndFF != null)
                        SetChildPopupWindow(popWndFF, popupWindow);
                }
                // The popup's close decision runs on a delayed mouse leave, not at once.
                MouseLeaveDelayed.AddMouseLeaveDelayedHandler(popupWindow, OnMouseLeavePopup);

                popupWindow.Show();
            }
            catch (Exception ex)
            {
                // Any failure here, including a missing factory, is logged as a warning, and no
                // popup is shown.
                LogSessions.Main.LogExceptionUnique("in PopupTreeHelper.OnMouseHovered", ex, null, Level.Warning);
            }
        }

        public static void OnMouseLeavePopup(object sender, RoutedEventArgs e)
        {
            Window popupWindow = (Window)sender;
            UIElement uiElement;
            Guid guid = GetGuid(popupWindow);

            // Every path through the body ends in return or break, so the loop runs once and the
            // checks are applied in order.
            while (true)
            {
                uiElement = HitTestHelper.GetElementUnderMouse();

                // Mouse is not over anything
                if (uiElement == null)
                {
                    ClosePopupsTree(guid);
                    return;
                }

                // Mouse is over control pointing on a child popup
                if (Equals(GetChildPopupWindow(uiElement), popupWindow)) break;

                var elementWindow = uiElement.FindParentWindow();
                // Mouse is not over the same popup window
                if (elementWindow == null || !guid.Equals(GetGuid(elementWindow)))
                {
                    ClosePopupsTree(guid);
                    return;
                }

                // Mouse is over another control but the same popup window
                CloseAllChildPopups(elementWindow);
                break;
            }
        }

        /// <summary>
        /// async void event handler. Each branch hands ActionDelayHelper a close action, a
        /// predicate and a delay. For example, GetDelayMs(null, 300) yields 300.
        /// </summary>
        public static async void OnMousLeaveRootElement(object sender, MouseEventArgs e)
        {
            UIElement uiElement = HitTestHelper.GetElementUnderMouse();
            var rootElement = (DependencyObject)sender;
            var guid = GetGuid(rootElement);

            // Mouse is not over anything
            if (uiElement == null)
            {
                // The predicate returns true when nothing is under the mouse, when the root has no
                // child popup, or when the element under the mouse is not inside that child
                // popup's window.
                await ActionDelayHelper.ExecuteWithDelayAsync(() =>
                {
                    ClosePopupsTree(guid);
                }, () =>
                {
                    var element = HitTestHelper.GetElementUnderMouse();
                    if (element == null)
                    {
                        return true;
                    }

                    var popupWindow = GetChildPopupWindow(rootElement);
                    if (popupWindow == null)
                    {
                        return true;
                    }

                    return !Equals(element.FindParentWindow(), popupWindow);
                }, GetDelayMs(null, BaseClosingPopupsDelaysMs));
                return;
            }

            // The element under the mouse has the root recorded as its child popup, so nothing is
            // closed.
            if (Equals(GetChildPopupWindow(uiElement), rootElement)) return;

            var elementWindow = uiElement.FindParentWindow();

            // Mouse is over a window of the same popup tree
            if (elementWindow != null && GetGuid(elementWindow).Equals(guid))
            {
                var childPopupWindow = GetChildPopupWindow(rootElement);
                if (childPopupWindow == null) return;

                // The mouse stays within the same tree, so only the popups below the root are
                // closed and the rest of the tree is kept. The predicate is false while the mouse
                // is inside the root's child popup.
                await ActionDelayHelper.ExecuteWithDelayAsync(() =>
                {
                    CloseAllChildPopups(rootElement);
                }, () =>
                {
                    var element = HitTestHelper.GetElementUnderMouse();
                    return !Equals(element?.FindParentWindow(), childPopupWindow);
                }, GetDelayMs(childPopupWindow, BaseClosingPopupsDelaysMs));
                return;
            }

            // Mouse is over an element outside of the popup tree
            {
                var childPopupWindow = GetChildPopupWindow(rootElement);
                if (childPopupWindow == null) return;

                // The mouse has left the tree, so the whole tree is closed by Guid, under the same
                // predicate about the child popup.
                await ActionDelayHelper.ExecuteWithDelayAsync(() =>
                {
                    ClosePopupsTree(guid);
                }, () =>
                {
                    var element = HitTestHelper.GetElementUnderMouse();
                    return !Equals(element?.FindParentWindow(), childPopupWindow);
                }, GetDelayMs(childPopupWindow, BaseClosingPopupsDelaysMs));
            }
        }

        public static bool IsMouseOverPopupTree(Guid popupTreeGuid)
        {
            var elementOverMouse = HitTestHelper.GetElementUnderMouse();
            if (elementOverMouse == null)
            {
                return false;
            }

            // Opener elements carry the Guid themselves, so the element is checked first and its
            // window second.
            var guid = GetGuid(elementOverMouse);
            if (guid != popupTreeGuid)
            {
                var elementWindow = elementOverMouse.FindParentWindow();
                if (elementWindow != null)
                    guid = GetGuid(elementWindow);
            }
            return (guid == popupTreeGuid);
        }

        // Assigns guids to all elements which may be parents at the moment
        public static void SetGuid(DependencyObject rootElement, Window popupWindow)
        {
            Window parentWindow;
            // Runs once. For example, the first hover in a window with Guid.Empty creates a new
            // Guid G for the root and the popup. A later hover inside that popup finds G on the
            // popup window, so the root and the new popup both get G.
            while (true)
            {
                parentWindow = rootElement.FindParentWindow();

                // If parent elements are not created yet or are outside of the widget=parent window
                if (parentWindow == null || GetGuid(parentWindow) == Guid.Empty)
                {
                    // Generate guid for the new tree
                    var guid = Guid.NewGuid();
                    SetGuid(rootElement, guid);
                    SetGuid(popupWindow, guid);
                    break;
                }

                // If there is popup window found and it has a guid assigned to it
                {
                    var guid = GetGuid(parentWindow);
                    SetGuid(rootElement, guid);
                    SetGuid(popupWindow, guid);

                    break;
                }
            }
        }

        public static void ClosePopupsTree(Guid guid)
        {
            // Without this guard, the predicate would match every window that was never assigned a
            // Guid.
            if (guid == Guid.Empty) return;

            // Pinned windows keep the tree Guid but stay open.
            AppWindowsHelper.CloseWindows(x => GetGuid(x) == guid && !PinableWindowHelper.GetIsPinned(x));
        }

        public static void CloseAllChildPopupsOfParentWindow(DependencyObject el)
        {
            CloseAllChildPopups(el.FindParentWindow());
        }

        public static void CloseAllChildPopups(DependencyObject obj)
        {
            // obj is null when CloseAllChildPopupsOfParentWindow finds no parent window.
            if (obj == null) return;

            Window childPopupWindow = null;
            {
                childPopupWindow = GetChildPopupWindow(obj);
                // The walk continues through pinned popups, so their descendants are still closed.
                // ChildPopupWindow is never cleared, and OnMouseHovered relies on IsVisible to
                // replace closed popups.
                while (childPopupWindow != null)
                {
                    PinableWindowHelper.CloseIfNotPinned(childPopupWindow);
                    childPopupWindow = GetChildPopupWindow(childPopupWindow);
                }
            }
        }

        public static int GetDelayMs(Window wnd, int baseDelayMs = BaseClosingPopupsDelaysMs)
        {
            // wnd is not read, so the base delay is returned unchanged.
            return baseDelayMs;
        }

        public static int GetDelayMs(double popupX, double popupY, double popupWidth, double popupHeight, Point initialMousePosition, Point currentMousePosition, int baseDelayMs)
        {
            // The geometry and mouse arguments are not read, so this also returns baseDelayMs
            // unchanged.
            return baseDelayMs;
        }
    }
}
