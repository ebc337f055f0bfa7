/*
 * Attached properties and chainable Window extensions that manage a pin state. IsPinable marks a
 * window as allowed to be pinned, and IsPinned records that it has been pinned. A window can be
 * pinned by a right or left mouse press (the PinOnRightClick and PinOnLeftClick callbacks
 * subscribe the handler), by MovingHelper's moved notification, or by calling PinIfPinable, and
 * each of these sets IsPinned only when IsPinable is true. CloseIfNotPinned closes only unpinned
 * windows; it logs any exception and returns null. The extensions return the window, so calls can
 * be chained, for example wnd.ToPinOnRightClick() when the window is created and
 * wnd.CloseIfNotPinned() later.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

using Common;

namespace ZenreVex.Common
{
	public static class PinableWindowHelper
	{
        /// <summary>
        /// Every pinning path checks this flag, so without it clicks and moves leave IsPinned
        /// unchanged.
        /// </summary>
        public static readonly DependencyProperty IsPinableProperty =
           DependencyProperty.RegisterAttached("IsPinable", typeof(bool), typeof(PinableWindowHelper), new PropertyMetadata(false));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsPinable(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsPinableProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetIsPinable(DependencyObject obj, bool value)
        {
            obj.SetValue(IsPinableProperty, value);
        }

        /// <summary>
        /// Code in this class only ever sets this to true; CloseIfNotPinned reads it to decide
        /// whether to close.
        /// </summary>
        public static readonly DependencyProperty IsPinnedProperty =
            DependencyProperty.RegisterAttached("IsPinned", typeof(bool), typeof(PinableWindowHelper), new PropertyMetadata(false));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsPinned(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsPinnedProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetIsPinned(DependencyObject obj, bool value)
        {
            obj.SetValue(IsPinnedProperty, value);
        }

        public static readonly DependencyProperty PinOnRightClickProperty =
            DependencyProperty.RegisterAttached("PinOnRightClick", typeof(bool), typeof(PinableWindowHelper),
            new PropertyMetadata(false, new PropertyChangedCallback(OnPinOnRightClickPropertyChanged)));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetPinOnRightClick(DependencyObject obj)
        {
            return (bool)obj.GetValue(PinOnRightClickProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPinOnRightClick(DependencyObject obj, bool value)
        {
            obj.SetValue(PinOnRightClickProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnPinOnRightClickPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window wnd;
            // Only Window targets get a subscription; the property is ignored on other objects.
            if (d is Window) wnd = (Window)d;
            else
            {
                return;
            }

            // Subscribes on true and unsubscribes on false. Removing a delegate that was never
            // added has no effect.
            if ((bool)e.NewValue == true)
            {
                wnd.PreviewMouseRightButtonDown += pinableWnd_PreviewMouseRightButtonDown;
            }
            else
            {
                wnd.PreviewMouseRightButtonDown -= pinableWnd_PreviewMouseRightButtonDown;
            }
        }

        public static readonly DependencyProperty PinOnLeftClickProperty =
            DependencyProperty.RegisterAttached("PinOnLeftClick", typeof(bool), typeof(PinableWindowHelper),
            new PropertyMetadata(false, new PropertyChangedCallback(OnPinOnLeftClickPropertyChanged)));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetPinOnLeftClick(DependencyObject obj)
        {
            return (bool)obj.GetValue(PinOnLeftClickProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPinOnLeftClick(DependencyObject obj, bool value)
        {
            // A null target is ignored here, whereas the other setters call SetValue on obj
            // directly.
            if (obj == null)
            {
                return;
            }

            obj.SetValue(PinOnLeftClickProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnPinOnLeftClickPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window wnd;
            if (d is Window) wnd = (Window)d;
            else
            {
                return;
            }

            if ((bool)e.NewValue == true)
            {
                // The left-button event uses the same handler as the right button, because that
                // handler does not look at which button was pressed.
                wnd.PreviewMouseLeftButtonDown += pinableWnd_PreviewMouseRightButtonDown;
            }
            else
            {
                wnd.PreviewMouseLeftButtonDown -= pinableWnd_PreviewMouseRightButtonDown;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void pinableWnd_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The handler does not set e.Handled, so the press still reaches the window's content
            // after pinning.
            if (GetIsPinable((Window)sender) == true)
            {
                SetIsPinned((Window)sender, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void pinableWnd_Moved(object sender, MovingHelper.MovedEventArgs e)
        {
            // Moves reported by MovingHelper follow the same rule as clicks: they pin only a
            // pinable window.
            if (GetIsPinable((Window)sender) == true)
            {
                SetIsPinned((Window)sender, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Window CloseIfNotPinned(this Window wnd)
        {
            // Exceptions are logged to the main log session and null is returned instead of the
            // exception being rethrown, so chained callers must allow for null.
            try
            {
                if (GetIsPinned(wnd) == false)
                {
                    wnd.Close();
                }

                // The window is returned whether or not it was closed.
                return wnd;
            }
            catch (Exception exc)
            {
                LogSessions.Main.LogException("in PinableWindowHelper.CloseIfNotPinned", exc);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Window PinIfPinable(this Window wnd)
        {
            if (GetIsPinable(wnd))
            {
                SetIsPinned(wnd, true);
            }

            return wnd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T ToPinOnRightClick<T>(this T wnd) where T : Window
        {
            // This makes the window pinable and subscribes right-click pinning in a single call.
            SetIsPinable(wnd, true);
            SetPinOnRightClick(wnd, true);

            return wnd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T SetPinOnLeftClick<T>(this T wnd) where T : Window
        {
            if (wnd != null)
            {
                SetIsPinable(wnd, true);
                SetPinOnLeftClick(wnd, true);
            }

            return wnd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T ToPinOnMouseClick<T>(this T wnd, bool value = true) where T : Window
        {
            // Unlike ToPinOnRightClick, this leaves IsPinable untouched, so clicks pin only if
            // IsPinable is set elsewhere. Passing false unsubscribes both buttons.
            SetPinOnLeftClick(wnd, value);
            SetPinOnRightClick(wnd, value);

            return wnd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T SetIsNotPinable<T>(this T wnd) where T : Window
        {
            // IsPinned is left as it is, so a window that is already pinned stays pinned; only
            // later pinning is blocked.
            SetIsPinable(wnd, false);

            return wnd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T ToPinOnMoved<T>(this T wnd, bool value = true) where T : Window
        {
            // The Moved handler is added or removed through MovingHelper, depending on value.
            if (value == true)
            {
                MovingHelper.AddMovedHandler(wnd, pinableWnd_Moved);
            }
            else
            {
                MovingHelper.RemoveMovedHandler(wnd, pinableWnd_Moved);
            }

            return wnd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T CloseIfNotPinned<T>(this T wnd) where T : Window
        {
            try
            {
                if (GetIsPinned(wnd) == false)
                {
                    wnd.Close();
                }

                return wnd;
            }
            catch (Exception exc)
            {
                // The message includes the type argument. For T = Window, for example, it reads
                // "in PinableWindowHelper.CloseIfNotPinned<System.Windows.Window>()".
                LogSessions.Main.LogException(string.Format("in PinableWindowHelper.CloseIfNotPinned<{0}>()", typeof(T)), exc);
                return null;
            }
        }
	}
}
