using System;
using System.Windows;
using System.Windows.Input;

namespace Common
{
    /// <summary>
    /// Behaviours attached to popup windows: closing on a left or right click (a click that moved the window by
    /// dragging, or that a control inside handled, does not count), closing after a note was written from it, and
    /// forcing a collection once closed.
    /// </summary>
    public static class WindowAttachedProperties
    {
        public static readonly DependencyProperty CloseOnLeftClickProperty = DependencyProperty.RegisterAttached(
            "CloseOnLeftClick", typeof(bool), typeof(WindowAttachedProperties), new PropertyMetadata(false, OnCloseOnLeftClickChanged));

        public static readonly DependencyProperty CloseOnRightClickProperty = DependencyProperty.RegisterAttached(
            "CloseOnRightClick", typeof(bool), typeof(WindowAttachedProperties), new PropertyMetadata(false, OnCloseOnRightClickChanged));

        public static readonly DependencyProperty CloseAfterNoteProperty = DependencyProperty.RegisterAttached(
            "CloseAfterNote", typeof(bool), typeof(WindowAttachedProperties), new PropertyMetadata(false));

        private static readonly DependencyProperty CanCloseOnClickProperty = DependencyProperty.RegisterAttached(
            "CanCloseOnClick", typeof(Func<bool>), typeof(WindowAttachedProperties), new PropertyMetadata(null));

        private static readonly DependencyProperty PositionOnMouseDownProperty = DependencyProperty.RegisterAttached(
            "PositionOnMouseDown", typeof(Point?), typeof(WindowAttachedProperties), new PropertyMetadata(null));

        public static bool GetCloseOnLeftClick(DependencyObject obj) => (bool)obj.GetValue(CloseOnLeftClickProperty);

        public static void SetCloseOnLeftClick(DependencyObject obj, bool value) => obj.SetValue(CloseOnLeftClickProperty, value);

        public static bool GetCloseOnRightClick(DependencyObject obj) => (bool)obj.GetValue(CloseOnRightClickProperty);

        public static void SetCloseOnRightClick(DependencyObject obj, bool value) => obj.SetValue(CloseOnRightClickProperty, value);

        public static bool GetCloseAfterNote(DependencyObject obj) => (bool)obj.GetValue(CloseAfterNoteProperty);

        public static void SetCloseAfterNote(DependencyObject obj, bool value) => obj.SetValue(CloseAfterNoteProperty, value);

        /// <summary>
        /// The window closes on a left click; canClose, when given, may keep it open.
        /// </summary>
        public static T ToCloseOnLeftClick<T>(this T wnd, bool value = true, Func<bool> canClose = null) where T : Window
        {
            if (wnd == null)
                return null;

            if (canClose != null)
                wnd.SetValue(CanCloseOnClickProperty, canClose);
            SetCloseOnLeftClick(wnd, value);
            return wnd;
        }

        /// <summary>
        /// The window closes on a right click; canClose, when given, may keep it open.
        /// </summary>
        public static T ToCloseOnRightClick<T>(this T wnd, bool value = true, Func<bool> canClose = null) where T : Window
        {
            if (wnd == null)
                return null;

            if (canClose != null)
                wnd.SetValue(CanCloseOnClickProperty, canClose);
            SetCloseOnRightClick(wnd, value);
            return wnd;
        }

        /// <summary>
        /// The window closes once a note was written from one of its note menus.
        /// </summary>
        public static T ToCloseAfterNote<T>(this T wnd, bool value = true) where T : Window
        {
            SetCloseAfterNote(wnd, value);
            return wnd;
        }

        /// <summary>
        /// When the window is closed, collectAction runs once the dispatcher is idle (the window released by then).
        /// </summary>
        public static T ToForceGCOnClosed<T>(this T wnd, Action collectAction) where T : Window
        {
            if (wnd == null || collectAction == null)
                return wnd;

            wnd.Closed += (s, e) => wnd.Dispatcher.BeginInvoke(collectAction, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            return wnd;
        }

        private static void OnCloseOnLeftClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is Window wnd))
                return;

            wnd.RemoveHandler(UIElement.MouseLeftButtonDownEvent, (MouseButtonEventHandler)OnMouseButtonDown);
            wnd.MouseLeftButtonUp -= OnMouseButtonUp;
            if ((bool)e.NewValue)
            {
                wnd.AddHandler(UIElement.MouseLeftButtonDownEvent, (MouseButtonEventHandler)OnMouseButtonDown, true);
                wnd.MouseLeftButtonUp += OnMouseButtonUp;
            }
        }

        private static void OnCloseOnRightClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is Window wnd))
                return;

            wnd.RemoveHandler(UIElement.MouseRightButtonDownEvent, (MouseButtonEventHandler)OnMouseButtonDown);
            wnd.MouseRightButtonUp -= OnMouseButtonUp;
            if ((bool)e.NewValue)
            {
                wnd.AddHandler(UIElement.MouseRightButtonDownEvent, (MouseButtonEventHandler)OnMouseButtonDown, true);
                wnd.MouseRightButtonUp += OnMouseButtonUp;
            }
        }

        // A press that a control inside handled (button, tab, menu, text box) is that control's: no click of the window
        private static void OnMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            var wnd = (Window)sender;
            wnd.SetValue(PositionOnMouseDownProperty, e.Handled ? (Point?)null : new Point(wnd.Left, wnd.Top));
        }

        // Reached only when no control inside handled the release
        private static void OnMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            var wnd = (Window)sender;
            var positionOnMouseDown = (Point?)wnd.GetValue(PositionOnMouseDownProperty);
            wnd.ClearValue(PositionOnMouseDownProperty);

            // The button went down outside of the window, or the window was dragged meanwhile: not a click
            if (positionOnMouseDown == null || !positionOnMouseDown.Value.Equals(new Point(wnd.Left, wnd.Top)))
                return;

            var canClose = (Func<bool>)wnd.GetValue(CanCloseOnClickProperty);
            if (canClose != null && !canClose())
                return;

            // A right click still opens a context menu (the element's, or a text box's) once this event went through,
            // and that marks it handled: the window closes after that, on a click that no one handled
            wnd.Dispatcher.BeginInvoke(new Action(() => { if (!e.Handled) wnd.Close(); }));
        }
    }
}
