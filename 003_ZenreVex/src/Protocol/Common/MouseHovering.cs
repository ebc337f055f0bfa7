/*
 * Raises a delayed, bubbling "MouseHover" routed event on elements that opt in through the
 * attached Enable property. Turning Enable on hooks MouseEnter and MouseLeave; entering wraps the
 * element, watches for a preview mouse-down, and starts a one-shot DispatcherTimer of DelayMs.
 * When the timer fires, the event is raised only if the pointer is still over that same element
 * and no button was pressed meanwhile. All hovering state is held in two static fields shared by
 * every enabled element, so only the most recently entered element is tracked.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Common;
using Common.Infrastracture;
using Application = System.Windows.Application;

namespace ZenreVex.Common
{
	public class MouseHovering
	{
		public static readonly RoutedEvent MouseHoverEvent;

		public static readonly DependencyProperty EnableProperty;

		public static readonly DependencyProperty DelayMsProperty;

		/// <summary>
		/// Set to true by OnMouseDown when a button goes down during the delay; OnDelayElapsed then
		/// reads it to cancel that hover and resets it.
		/// </summary>
		public static readonly DependencyProperty MousePressedUntilHoverEventProperty;

		public static void AddMouseHoverHandler(DependencyObject d, RoutedEventHandler handler)
		{
			// Types that are neither UIElement nor ContentElement are silently ignored here,
			// unlike in OnEnabled, which throws.
			switch (d)
			{
				case UIElement uiElement:
					uiElement.AddHandler(MouseHoverEvent, handler);
					break;
				case ContentElement contentElement:
					contentElement.AddHandler(MouseHoverEvent, handler);
					break;
			}
		}

		public static void RemoveMouseHoverHandler(DependencyObject d, RoutedEventHandler handler)
		{
			switch (d)
			{
				case UIElement uiElement:
					uiElement.RemoveHandler(MouseHoverEvent, handler);
					break;
				case ContentElement _:
					((FrameworkContentElement) d).RemoveHandler(MouseHoverEvent, handler);
					break;
			}
		}

		public static bool GetEnable(DependencyObject obj)
		{
			return (bool) obj.GetValue(EnableProperty);
		}

		public static void SetEnable(DependencyObject obj, bool value)
		{
			obj.SetValue(EnableProperty, value);
		}

		public static int GetDelayMs(DependencyObject obj)
		{
			return (int) obj.GetValue(DelayMsProperty);
		}

		public static void SetDelayMs(DependencyObject obj, int value)
		{
			obj.SetValue(DelayMsProperty, value);
		}

		public static bool GetMousePressedUntilHoverEvent(DependencyObject obj)
		{
			return (bool) obj.GetValue(MousePressedUntilHoverEventProperty);
		}

		public static void SetMousePressedUntilHoverEvent(DependencyObject obj, bool value)
		{
			obj.SetValue(MousePressedUntilHoverEventProperty, value);
		}

		static MouseHovering()
		{
			// The default of 100 becomes a 100 ms timer interval in MouseEnter.
			DelayMsProperty = DependencyProperty.RegisterAttached("DelayMs", typeof(int), typeof(MouseHovering),
				new UIPropertyMetadata(100));
			MousePressedUntilHoverEventProperty = DependencyProperty.RegisterAttached(
				"MousePressedUntilHoverEvent", typeof(bool), typeof(MouseHovering), new PropertyMetadata(false));
			mouseHover = false;
			MouseHoverEvent = EventManager.RegisterRoutedEvent("MouseHover", RoutingStrategy.Bubble,
				typeof(RoutedEventHandler), typeof(MouseHovering));
			EnableProperty = DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(bool),
				new UIPropertyMetadata(false, OnEnabled));
		}

		private static void OnEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The new value is read back through GetEnable instead of e.NewValue; both give the
			// same bool here.
			if (GetEnable(d))
			{
				switch (d)
				{
					case UIElement uiElement:
						uiElement.MouseEnter += MouseEnter;
						uiElement.MouseLeave += MouseLeave;
						break;
					case ContentElement contentElement:
						contentElement.MouseEnter += MouseEnter;
						contentElement.MouseLeave += MouseLeave;
						break;
					default:
						throw new InvalidOperationException(string.Format("Can't add handlers to {0}", d.GetType()));
				}
			}
			else
			{
				switch (d)
				{
					case UIElement uiElement:
					{
						uiElement.MouseEnter -= MouseEnter;
						uiElement.MouseLeave -= MouseLeave;
						break;
					}
					case ContentElement contentElement:
					{
						var el = contentElement;
						el.MouseEnter -= MouseEnter;
						el.MouseLeave -= MouseLeave;
						break;
					}
					default:
						throw new InvalidOperationException(string.Format("Can't remove handlers to {0}", d.GetType()));
				}
			}
		}

		private static void MouseEnter(object sender, MouseEventArgs e)
		{
			// Overwrites the shared element, so entering a second enabled element makes timers
			// started for the first one stop without raising the event.
			mouseHover = true;
			switch (sender)
			{
				case UIElement _:
					element = new UIContentElementAdapter((UIElement) sender);
					break;
				case ContentElement _:
					element = new UIContentElementAdapter((ContentElement) sender);
					break;
			}

			element.AddPreviewMouseDown(OnMouseDown);
			// Clears any press left over from an earlier hover, so only presses during this delay
			// count.
			SetMousePressedUntilHoverEvent(element.Element, false);
			var dispatcherTimer = new DispatcherTimer(
				new TimeSpan(0, 0, 0, 0, GetDelayMs(element.Element)),
				DispatcherPriority.Send, OnDelayElapsed, Application.Current.Dispatcher);
			// The tag lets OnDelayElapsed tell whether the element it was started for is still the
			// current one.
			dispatcherTimer.Tag = element.Element;
			dispatcherTimer.Start();
		}

		private static void OnMouseDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
		{
			// Presses on elements other than the current one, or after the pointer has left, are
			// ignored.
			if (!object.Equals(sender, element.Element) || !mouseHover)
				return;
			SetMousePressedUntilHoverEvent((DependencyObject) sender, true);
			element.RemovePreviewMouseDown(OnMouseDown);
		}

		private static void OnDelayElapsed(object sender, EventArgs e)
		{
			var dispatcherTimer = sender as DispatcherTimer;
			// Stopping on the first tick makes the timer fire once.
			dispatcherTimer.Stop();
			// A mismatched tag means another enabled element was entered after this timer started.
			if (element == null || !dispatcherTimer.Tag.Equals(element.Element) || element == null)
				return;
			element.RemovePreviewMouseDown(OnMouseDown);
			if (!mouseHover)
				return;
			// A press during the delay consumes this hover: the flag is reset and no event is
			// raised.
			if (GetMousePressedUntilHoverEvent(element.Element))
			{
				SetMousePressedUntilHoverEvent(element.Element, false);
				return;
			}

			// Raised only after, for example, 100 ms of hovering with no button pressed.
			element.RaiseEvent(new RoutedEventArgs(MouseHoverEvent, element));
		}

		private static void MouseLeave(object sender, MouseEventArgs e)
		{
			// Clearing the flag makes any pending timer return before raising the event.
			mouseHover = false;
			switch (sender)
			{
				case UIElement _:
					sender.Cast<UIElement>().PreviewMouseDown -= OnMouseDown;
					break;
				case ContentElement _:
					((ContentElement) sender).PreviewMouseDown -= OnMouseDown;
					break;
			}
		}

		private static bool mouseHover;

		private static UIContentElementAdapter element;
	}
}
