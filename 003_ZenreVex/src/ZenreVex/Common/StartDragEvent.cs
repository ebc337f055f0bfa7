/*
 * Attached behavior that turns a mouse press followed by a move past the system drag threshold
 * into the PreviewDragInitiated and DragInitiated routed events. Changing Enabled attaches a
 * Loaded handler, which wires button-down and button-up handlers for the left button, or for the
 * right button when DragByRightMouse is set. A press attaches mouse-move handlers to the element
 * once, tracked by SubscribedToMouseMove. Each move is tested by IsDragInitiated, and the move
 * handlers are detached again after a bubbling DragInitiated or on a release. The start point and
 * button flags are static, so every element using this behavior shares them, and IsBlocked lets
 * elements inside the sender stop a drag.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
    public class StartDragEvent
    {
        /// <summary>
        /// DragInitiated bubbles up from the element that detected the drag. PreviewDragInitiated
        /// tunnels and is raised from the preview mouse-move handler, so it comes before
        /// DragInitiated for the same move.
        /// </summary>
        public static readonly RoutedEvent DragInitiatedEvent = EventManager.RegisterRoutedEvent("DragInitiated", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartDragEvent));
        public static readonly RoutedEvent PreviewDragInitiatedEvent = EventManager.RegisterRoutedEvent("PreviewDragInitiated", RoutingStrategy.Tunnel, typeof(RoutedEventHandler), typeof(StartDragEvent));
        /// <summary>
        /// When this is true on the element under the mouse, or on an element found between it and
        /// the sender, IsDragInitiated returns false and no drag starts there.
        /// </summary>
        public static readonly DependencyProperty IsBlockedProperty =
            DependencyProperty.RegisterAttached(
                "IsBlocked",
                typeof(bool),
                typeof(StartDragEvent),
                new PropertyMetadata(false));

        /// <summary>
        /// Per-element flag recording whether OnMouseMove and OnPreviewMouseMove are currently
        /// attached, so repeated button-down events never add them twice.
        /// </summary>
        public static readonly DependencyProperty SubscribedToMouseMoveProperty =
            DependencyProperty.RegisterAttached(
                "SubscribedToMouseMove",
                typeof(bool),
                typeof(StartDragEvent),
                new PropertyMetadata(false));

        /// <summary>
        /// OnEnabledChanged does the wiring and reads neither the old nor the new value.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.RegisterAttached(
                "Enabled",
                typeof(bool),
                typeof(StartDragEvent),
                new PropertyMetadata(false, OnEnabledChanged));

        /// <summary>
        /// Read when the element's Loaded event fires to choose right-button or left-button
        /// handlers; in right mode IsDragInitiated also accepts a left-button drag.
        /// </summary>
        public static readonly DependencyProperty DragByRightMouseProperty =
            DependencyProperty.RegisterAttached(
                "DragByRightMouse",
                typeof(bool),
                typeof(StartDragEvent),
                new PropertyMetadata(false));

        /// <summary>
        /// These are static and shared by all elements. startPoint is the press position from
        /// GetPosition(null) and is reset to (0,0) on release; the two flags record whether each
        /// button is held, as set by the preview down and up handlers.
        /// </summary>
        private static Point startPoint;
        private static bool leftMouseButtonIsDown;
        private static bool rightMouseButtonIsDown;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AddDragInitiatedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            // Targets that are not a UIElement are silently ignored. The Add and Remove methods
            // follow the naming pattern WPF uses to attach handlers to an attached event in XAML.
            var e = d as UIElement;

            if (e != null)
            {
                e.AddHandler(DragInitiatedEvent, handler);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AddPreviewDragInitiatedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            var e = d as UIElement;

            if (e != null)
            {
                e.AddHandler(PreviewDragInitiatedEvent, handler);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetIsBlocked(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsBlockedProperty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetIsBlocked(DependencyObject obj, bool value)
        {
            obj.SetValue(IsBlockedProperty, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetSubscribedToMouseMove(DependencyObject obj)
        {
            return (bool)obj.GetValue(SubscribedToMouseMoveProperty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetSubscribedToMouseMove(DependencyObject obj, bool value)
        {
            obj.SetValue(SubscribedToMouseMoveProperty, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RemoveDragInitiatedrHandler(DependencyObject d, RoutedEventHandler handler)
        {
            var e = d as UIElement;

            if (e != null)
            {
                e.RemoveHandler(DragInitiatedEvent, handler);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnabledProperty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(EnabledProperty, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetDragByRightMouse(DependencyObject obj)
        {
            return (bool)obj.GetValue(DragByRightMouseProperty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetDragByRightMouse(DependencyObject obj, bool value)
        {
            obj.SetValue(DragByRightMouseProperty, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnEnabledChanged(DependencyObject s, DependencyPropertyChangedEventArgs e)
        {
            // Wiring waits for Loaded, so the DragByRightMouse value used is the one in effect
            // when the element loads, not when Enabled changes.
            var el = s as FrameworkElement;

            el.Loaded += delegate (object sender, RoutedEventArgs e1)
            {
                if (StartDragEvent.GetDragByRightMouse(el))
                {
                    el.MouseRightButtonDown += OnMouseRightButtonDown;
                    el.PreviewMouseRightButtonDown += OnPreviewMouseRightButtonDown;
                    el.PreviewMouseRightButtonUp += OnPreviewMouseRightButtonUp;
                }
                else
                {
                    el.MouseLeftButtonDown += OnMouseLeftButtonDown;
                    el.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
                    el.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
                }
            };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static bool IsDragInitiated(object sender, MouseEventArgs e)
        {
            // Distance is measured from startPoint in the same GetPosition(null) coordinates, and
            // either axis alone is enough. For example, with a horizontal threshold of 4, a move
            // from (100,100) to (103,100) is not a drag, but a move to (105,100) is.
            Point mp = e.GetPosition(null);
            Vector diff = startPoint - mp;
            // Right mode accepts a right press or a left press, each only while its static flag is
            // set; left mode checks only the left button.
            if (GetDragByRightMouse((DependencyObject)sender))
            {
                if (((e.RightButton == MouseButtonState.Pressed && rightMouseButtonIsDown) ||
                     (e.LeftButton == MouseButtonState.Pressed && leftMouseButtonIsDown)) &&
                    (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                     Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))

                {
                    // A press that lands directly on a blocked element never starts a drag.
                    if (GetIsBlocked((DependencyObject)e.OriginalSource))
                    {
                        return false;
                    }

                    if (e.OriginalSource != sender && e.OriginalSource is UIElement)
                    {
                        // FindParent receives a predicate that matches either a blocked element or
                        // the sender itself. A blocked match other than the sender stops the drag,
                        // while reaching the sender first lets it through.
                        var parent = ((UIElement)e.OriginalSource).FindParent(x => GetIsBlocked(x) || x.Equals(sender));

                        if (parent != null && !Equals(parent, sender) && GetIsBlocked(parent))
                        {
                            return false;

                        }
                    }

                    return true;
                }

                return false;
            }
            else if (e.LeftButton == MouseButtonState.Pressed && leftMouseButtonIsDown)
            {
                // These are the same threshold and IsBlocked checks as in the right-mode branch,
                // applied to left presses only.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)

                {
                    if (GetIsBlocked((DependencyObject)e.OriginalSource))
                    {
                        return false;
                    }

                    if (e.OriginalSource != sender && e.OriginalSource is UIElement)
                    {
                        var parent = ((UIElement)e.OriginalSource).FindParent(x => GetIsBlocked(x) || x.Equals(sender));

                        if (parent != null && !Equals(parent, sender) && GetIsBlocked(parent))
                        {
                            return false;

                        }
                    }

                    return true;
                }

                return false;
            };

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            LeftMouseButtonDown(sender);
            // The preview down event runs before the bubbling one, so the start point and left
            // flag are set even when a child marks the bubbling event handled.
            startPoint = e.GetPosition(null);

            leftMouseButtonIsDown = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Repeats the subscription, which the SubscribedToMouseMove flag turns into a no-op if
            // it was already made, and overwrites the start point with the bubbling event's
            // position.
            LeftMouseButtonDown(sender); 
            startPoint = e.GetPosition(null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Raises PreviewDragInitiated but keeps the move subscription, so the bubbling
            // OnMouseMove for the same move can still raise DragInitiated.
            if (IsDragInitiated(sender, e))
            {
                ((UIElement)sender).RaiseEvent(new RoutedEventArgs(PreviewDragInitiatedEvent, sender));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnMouseMove(object sender, MouseEventArgs e)
        {
            // After DragInitiated is raised, the move handlers are detached, so one press yields
            // at most one DragInitiated until the next button-down subscribes again.
            if (IsDragInitiated(sender, e))
            {
                ((UIElement)sender).RaiseEvent(new RoutedEventArgs(DragInitiatedEvent, sender));
                LeftMouseButtonUp(sender);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A left release ends tracking: the move handlers are detached, the start point goes
            // back to (0,0), and the left flag is cleared so later moves fail IsDragInitiated.
            LeftMouseButtonUp(sender);

            startPoint = new Point();

            leftMouseButtonIsDown = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnPreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Move handlers are detached only in right mode; the start point and the right flag
            // are reset either way.
            if (GetDragByRightMouse(sender as DependencyObject))
            {
                LeftMouseButtonUp(sender);
            }

            startPoint = new Point();

            rightMouseButtonIsDown = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Move handlers are attached only in right mode, but the start point is recorded
            // either way.
            if (GetDragByRightMouse(sender as DependencyObject))
            {
                LeftMouseButtonDown(sender);
            }

            startPoint = e.GetPosition(null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (GetDragByRightMouse(sender as DependencyObject))
            {
                LeftMouseButtonDown(sender);
            }

            // Sets the right flag that IsDragInitiated requires for a right-button drag.
            startPoint = e.GetPosition(null);

            rightMouseButtonIsDown = true;
        }

        /// <summary>
        /// Attaches both move handlers once per element. It also serves right-button presses, and
        /// the SubscribedToMouseMove flag makes repeated calls add nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void LeftMouseButtonDown(object s)
        {
            var el = (UIElement)s;
            if (!GetSubscribedToMouseMove((DependencyObject)s))
            {
                el.MouseMove += OnMouseMove;

                el.PreviewMouseMove += OnPreviewMouseMove;

                SetSubscribedToMouseMove(el, true);
            }
        }

        /// <summary>
        /// Reverses LeftMouseButtonDown by detaching both move handlers only while the flag says
        /// they are attached, so several release paths can call it in turn.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void LeftMouseButtonUp(object s)
        {
            var el = (UIElement)s;

            if (GetSubscribedToMouseMove((DependencyObject)s))
            {
                el.MouseMove -= OnMouseMove;

                el.PreviewMouseMove -= OnPreviewMouseMove;

                SetSubscribedToMouseMove(el, false);
            }
        }
    }
}
