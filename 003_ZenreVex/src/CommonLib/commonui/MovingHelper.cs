using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Common
{
    /// <summary>
    /// Lets the user drag an element with the mouse, from a press that no control inside handled. A window is moved on
    /// the screen, another element by its Margin in its parent; each raises the Moved event with the drag's delta (on
    /// each mouse move or once at the end).
    /// </summary>
    public static class MovingHelper
    {
        public enum ContainerTypes
        {
            None,
            Stats,
            MovingEventsSender
        }

        public delegate void MovedEventHandler(object sender, MovedEventArgs e);

        public class MovedEventArgs : RoutedEventArgs
        {
            public MovedEventArgs(RoutedEvent routedEvent, object source, Point delta) : base(routedEvent, source)
            {
                Delta = delta;
            }

            /// <summary>
            /// Shift of the mouse: in screen pixels for a window, in its parent's units for another element.
            /// </summary>
            public Point Delta { get; }

            protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
            {
                ((MovedEventHandler)genericHandler)(genericTarget, this);
            }
        }

        private class DragState
        {
            public MouseButton Button;
            public Point LastPoint;
            public Point TotalDelta;
        }

        public static readonly RoutedEvent MovedEvent = EventManager.RegisterRoutedEvent(
            "Moved", RoutingStrategy.Direct, typeof(MovedEventHandler), typeof(MovingHelper));

        public static readonly DependencyProperty EnabledProperty = DependencyProperty.RegisterAttached(
            "Enabled", typeof(bool), typeof(MovingHelper), new PropertyMetadata(false, OnEnabledChanged));

        public static readonly DependencyProperty MoveByLeftMouseProperty = DependencyProperty.RegisterAttached(
            "MoveByLeftMouse", typeof(bool), typeof(MovingHelper), new PropertyMetadata(false));

        public static readonly DependencyProperty MoveByRightMouseProperty = DependencyProperty.RegisterAttached(
            "MoveByRightMouse", typeof(bool), typeof(MovingHelper), new PropertyMetadata(false));

        public static readonly DependencyProperty ContainerTypeProperty = DependencyProperty.RegisterAttached(
            "ContainerType", typeof(ContainerTypes), typeof(MovingHelper), new PropertyMetadata(ContainerTypes.None));

        public static readonly DependencyProperty ConditionProperty = DependencyProperty.RegisterAttached(
            "Condition", typeof(Func<bool>), typeof(MovingHelper), new PropertyMetadata(null));

        public static readonly DependencyProperty PublishBoolEventContinuoslyProperty = DependencyProperty.RegisterAttached(
            "PublishBoolEventContinuosly", typeof(bool), typeof(MovingHelper), new PropertyMetadata(false));

        public static readonly DependencyProperty SubsribeOnPreviewEventsProperty = DependencyProperty.RegisterAttached(
            "SubsribeOnPreviewEvents", typeof(bool), typeof(MovingHelper), new PropertyMetadata(false, OnSubscriptionChanged));

        public static readonly DependencyProperty AllowCaptureMouseProperty = DependencyProperty.RegisterAttached(
            "AllowCaptureMouse", typeof(bool), typeof(MovingHelper), new PropertyMetadata(true));

        private static readonly DependencyProperty DragStateProperty = DependencyProperty.RegisterAttached(
            "DragState", typeof(DragState), typeof(MovingHelper), new PropertyMetadata(null));

        public static void SetEnabled(DependencyObject element, bool value) => element.SetValue(EnabledProperty, value);

        public static void SetMoveByLeftMouse(DependencyObject element, bool value) => element.SetValue(MoveByLeftMouseProperty, value);

        public static void SetMoveByRightMouse(DependencyObject element, bool value) => element.SetValue(MoveByRightMouseProperty, value);

        public static void SetContainerType(DependencyObject element, ContainerTypes value) => element.SetValue(ContainerTypeProperty, value);

        public static void SetCondition(DependencyObject element, Func<bool> value) => element.SetValue(ConditionProperty, value);

        public static void SetPublishBoolEventContinuosly(DependencyObject element, bool value) => element.SetValue(PublishBoolEventContinuoslyProperty, value);

        public static void SetSubsribeOnPreviewEvents(DependencyObject element, bool value) => element.SetValue(SubsribeOnPreviewEventsProperty, value);

        public static void SetAllowCaptureMouse(DependencyObject element, bool value) => element.SetValue(AllowCaptureMouseProperty, value);

        public static void AddMovedHandler(DependencyObject element, MovedEventHandler handler)
        {
            (element as UIElement)?.AddHandler(MovedEvent, handler);
        }

        public static void RemoveMovedHandler(DependencyObject element, MovedEventHandler handler)
        {
            (element as UIElement)?.RemoveHandler(MovedEvent, handler);
        }

        /// <summary>
        /// The window follows the mouse while its left button is held (or stops doing so).
        /// </summary>
        public static T ToMoveWindowByLeftMouse<T>(this T wnd, bool value = true) where T : Window
        {
            SetMoveByLeftMouse(wnd, value);
            SetEnabled(wnd, true);
            return wnd;
        }

        /// <summary>
        /// The window follows the mouse while its right button is held (or stops doing so).
        /// </summary>
        public static T ToMoveByRightMouse<T>(this T wnd, bool value = true) where T : Window
        {
            SetMoveByRightMouse(wnd, value);
            SetEnabled(wnd, true);
            return wnd;
        }

        private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
                Subscribe(element, (bool)e.NewValue, (bool)element.GetValue(SubsribeOnPreviewEventsProperty));
        }

        private static void OnSubscriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element && (bool)element.GetValue(EnabledProperty))
            {
                Subscribe(element, false, (bool)e.OldValue);
                Subscribe(element, true, (bool)e.NewValue);
            }
        }

        private static void Subscribe(UIElement element, bool subscribe, bool previewEvents)
        {
            RoutedEvent down = previewEvents ? UIElement.PreviewMouseDownEvent : UIElement.MouseDownEvent;
            RoutedEvent move = previewEvents ? UIElement.PreviewMouseMoveEvent : UIElement.MouseMoveEvent;
            RoutedEvent up = previewEvents ? UIElement.PreviewMouseUpEvent : UIElement.MouseUpEvent;

            element.RemoveHandler(down, (MouseButtonEventHandler)OnMouseDown);
            element.RemoveHandler(move, (MouseEventHandler)OnMouseMove);
            element.RemoveHandler(up, (MouseButtonEventHandler)OnMouseUp);
            element.LostMouseCapture -= OnLostMouseCapture;
            if (!subscribe)
                return;
            element.AddHandler(down, (MouseButtonEventHandler)OnMouseDown);
            element.AddHandler(move, (MouseEventHandler)OnMouseMove, true);
            element.AddHandler(up, (MouseButtonEventHandler)OnMouseUp, true);
            element.LostMouseCapture += OnLostMouseCapture;
        }

        private static void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var element = (UIElement)sender;
            bool byButton = e.ChangedButton == MouseButton.Left && (bool)element.GetValue(MoveByLeftMouseProperty)
                            || e.ChangedButton == MouseButton.Right && (bool)element.GetValue(MoveByRightMouseProperty);
            var condition = (Func<bool>)element.GetValue(ConditionProperty);
            if (!byButton || condition != null && !condition())
                return;

            element.SetValue(DragStateProperty, new DragState
            {
                Button = e.ChangedButton,
                LastPoint = GetPoint(element, e)
            });
            if ((bool)element.GetValue(AllowCaptureMouseProperty))
                element.CaptureMouse();
        }

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            var element = (UIElement)sender;
            var state = (DragState)element.GetValue(DragStateProperty);
            if (state == null)
                return;
            if (GetButtonState(e, state.Button) != MouseButtonState.Pressed)
            {
                EndDrag(element, state);
                return;
            }

            Point point = GetPoint(element, e);
            var delta = new Point(point.X - state.LastPoint.X, point.Y - state.LastPoint.Y);
            if (delta.X == 0 && delta.Y == 0)
                return;

            if (element is Window window && (ContainerTypes)element.GetValue(ContainerTypeProperty) != ContainerTypes.MovingEventsSender)
            {
                var shift = new Vector(delta.X, delta.Y);
                shift = PresentationSource.FromVisual(window)?.CompositionTarget?.TransformFromDevice.Transform(shift) ?? shift;
                window.Left += shift.X;
                window.Top += shift.Y;
            }
            else if (!(element is Window))
                ((FrameworkElement)element).ShiftMargin(delta.X, delta.Y);

            state.LastPoint = point;
            state.TotalDelta = new Point(state.TotalDelta.X + delta.X, state.TotalDelta.Y + delta.Y);
            if ((bool)element.GetValue(PublishBoolEventContinuoslyProperty))
                element.RaiseEvent(new MovedEventArgs(MovedEvent, element, delta));
        }

        private static void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            var element = (UIElement)sender;
            var state = (DragState)element.GetValue(DragStateProperty);
            if (state != null && state.Button == e.ChangedButton)
                EndDrag(element, state);
        }

        private static void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            var element = (UIElement)sender;
            var state = (DragState)element.GetValue(DragStateProperty);
            if (state != null && GetButtonState(e, state.Button) != MouseButtonState.Pressed)
                EndDrag(element, state);
        }

        private static void EndDrag(UIElement element, DragState state)
        {
            element.ClearValue(DragStateProperty);
            if (element.IsMouseCaptured)
                element.ReleaseMouseCapture();
            bool moved = state.TotalDelta.X != 0 || state.TotalDelta.Y != 0;
            if (moved && !(bool)element.GetValue(PublishBoolEventContinuoslyProperty))
                element.RaiseEvent(new MovedEventArgs(MovedEvent, element, state.TotalDelta));
        }

        private static Point GetPoint(UIElement element, MouseEventArgs e)
        {
            return element is Window ? element.PointToScreen(e.GetPosition(element)) : e.GetPosition(VisualTreeHelper.GetParent(element) as IInputElement);
        }

        private static MouseButtonState GetButtonState(MouseEventArgs e, MouseButton button)
        {
            switch (button)
            {
                case MouseButton.Left:
                    return e.LeftButton;
                case MouseButton.Right:
                    return e.RightButton;
                case MouseButton.Middle:
                    return e.MiddleButton;
                default:
                    return MouseButtonState.Released;
            }
        }
    }
}
