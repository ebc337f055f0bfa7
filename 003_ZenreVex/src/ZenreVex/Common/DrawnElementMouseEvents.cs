/*
 * Turns the single WPF mouse events of a container into bubbling routed events for the drawn
 * elements under the pointer: enter, leave and a delayed hover. Setting the Enabled attached
 * property hooks the container's MouseEnter, MouseLeave and MouseMove. Each handler asks the
 * container, cast to IDrawnElementsHitTester, which drawn element is at the pointer position. It
 * compares the answer with two static fields shared by every enabled container. A per-container
 * DelayMs sets how long the pointer must stay on one element before hover is raised.
 */
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;

namespace ZenreVex.Common
{
	public class DrawnElementMouseEvents
	{
		/// <summary>
		/// Attached property whose change callback wires all handlers onto the element it is set
		/// on. The element must be a FrameworkElement, because the callback casts it directly.
		/// </summary>
		public static readonly DependencyProperty EnabledProperty = DependencyProperty.RegisterAttached(
			"Enabled",
			typeof (bool),
			typeof (DrawnElementMouseEvents),
			new PropertyMetadata(
				false,
				(a, b) =>
				{
					var target = (FrameworkElement) a;
					target.MouseEnter += (c, d) =>
					{
						// Hit-tests at the entry point, so an element lying under the edge of the
						// container gets its enter event without waiting for a move.
						var elementUnderPoint = target.Cast<IDrawnElementsHitTester>().GetHitedDrawnElement(d.GetPosition(target));

						if (!ReferenceEquals(elementUnderPoint, lastDrawnElement))
						{
							if (lastDrawnElement != null)
							{
								// The leave event is raised on the stored container, not on
								// target, so it reaches the container that raised the matching
								// enter.
								lastContainer.RaiseEvent(new DrawnElementEventArgs(MouseLeaveDrawnElementEvent, lastContainer, lastDrawnElement));
							}

							if (elementUnderPoint != null)
							{
								target.RaiseEvent(new DrawnElementEventArgs(MouseEnterDrawnElementEvent, target, elementUnderPoint));
							}
						}

						// Both fields are updated even when the element did not change, so later
						// leave events go to the container the pointer is now in.
						lastContainer = target;
						lastDrawnElement = elementUnderPoint;
					};

					target.MouseLeave += (c, d) =>
					{
						if (lastDrawnElement != null)
						{
							lastContainer.RaiseEvent(new DrawnElementEventArgs(MouseLeaveDrawnElementEvent, lastContainer, lastDrawnElement));
						}

						// Clearing both fields makes a hover timer that is still pending find no
						// match and raise nothing.
						lastDrawnElement = null;
						lastContainer = null;
					};

					target.MouseMove += (c, e) =>
					{
						var elementUnderPoint = target.Cast<IDrawnElementsHitTester>().GetHitedDrawnElement(e.GetPosition(target));

						if (!ReferenceEquals(elementUnderPoint, lastDrawnElement))
						{
							if (lastDrawnElement != null)
							{
								lastContainer.RaiseEvent(new DrawnElementEventArgs(MouseLeaveDrawnElementEvent, lastContainer,
									lastDrawnElement));
							}

							if (elementUnderPoint != null)
							{
								target.RaiseEvent(new DrawnElementEventArgs(MouseEnterDrawnElementEvent, target, elementUnderPoint));
							}

							// Only the element is updated here. lastContainer stays as MouseEnter
							// set it, since moves arrive only while the pointer is inside target.
							lastDrawnElement = elementUnderPoint;
						}
					};

					// Hover is built on the enter event: each enter starts a one-shot timer, and
					// hover fires only if the pointer is still on that element when it ticks.
					AddMouseEnterDrawnElementHandler(target, (e, d) =>
					{
						// The delay is read from the container in the event args. With the default
						// of 100, entering element A at 0 ms and staying there gives a hover at
						// about 100 ms. Moving to B at 50 ms changes lastDrawnElement, so A's tick
						// raises nothing.
						new DispatcherTimer(TimeSpan.FromMilliseconds(GetDelayMs(d.DrawnElementsContainer)),
							DispatcherPriority.Send, (f, g) =>
							{
								var timer = (DispatcherTimer) f;
								var timerTag = timer.Tag.Cast<DrawnElementEventArgs>();
								var drawnElement = timerTag.DrawnElement;
								var container = timerTag.DrawnElementsContainer;

								// Stopping on the first tick makes each timer run once.
								timer.Stop();

								if (Equals(drawnElement, lastDrawnElement) && lastDrawnElement != null && lastContainer != null)
								{
									container.RaiseEvent(new DrawnElementEventArgs(MouseHoverDrawnElementEvent, container, drawnElement));
								}
							}, Application.Current.Dispatcher)
						{
							// The event args ride on Tag, so the tick handler knows which element
							// and container started this timer.
							Tag = d
						}.Start();
					});
				}));

		/// <summary>
		/// All three events bubble, so a handler on an ancestor of the container also receives
		/// them.
		/// </summary>
		public static readonly RoutedEvent MouseEnterDrawnElementEvent =
			EventManager.RegisterRoutedEvent(
				"MouseEnterDrawnElement",
				RoutingStrategy.Bubble,
				typeof(DrawnElementRoutedEventHandler),
				typeof(DrawnElementMouseEvents));

		public static readonly RoutedEvent MouseLeaveDrawnElementEvent =
			EventManager.RegisterRoutedEvent(
				"MouseLeaveDrawnElement",
				RoutingStrategy.Bubble,
				typeof(DrawnElementRoutedEventHandler),
				typeof(DrawnElementMouseEvents));

		public static readonly RoutedEvent MouseHoverDrawnElementEvent =
			EventManager.RegisterRoutedEvent(
				"MouseHoverDrawnElement",
				RoutingStrategy.Bubble,
				typeof(DrawnElementRoutedEventHandler),
				typeof(DrawnElementMouseEvents));

		/// <summary>
		/// Hover delay in milliseconds, read per container when an enter event occurs; the default
		/// is 100.
		/// </summary>
		public static readonly DependencyProperty DelayMsProperty = DependencyProperty.RegisterAttached(
			"DelayMs",
			typeof (int),
			typeof (DrawnElementMouseEvents),
			new UIPropertyMetadata(100));

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool GetEnabled(DependencyObject obj)
		{
			return (bool) obj.GetValue(EnabledProperty);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetEnabled(DependencyObject obj, bool value)
		{
			obj.SetValue(EnabledProperty, value);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AddMouseEnterDrawnElementHandler(DependencyObject d, DrawnElementRoutedEventHandler handler)
		{
			// Objects that are not UIElements are ignored without error, here and in the other add
			// and remove helpers.
			var uie = d as UIElement;
			if (uie != null)
			{
				uie.AddHandler(MouseEnterDrawnElementEvent, handler);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RemoveMouseEnterDrawnElementHandler(DependencyObject d, DrawnElementRoutedEventHandler handler)
		{
			var uie = d as UIElement;
			if (uie != null)
			{
				uie.RemoveHandler(MouseEnterDrawnElementEvent, handler);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AddMouseLeaveDrawnElementHandler(DependencyObject d, DrawnElementRoutedEventHandler handler)
		{
			var uie = d as UIElement;
			if (uie != null)
			{
				uie.AddHandler(MouseLeaveDrawnElementEvent, handler);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RemoveMouseLeaveDrawnElementHandler(DependencyObject d, DrawnElementRoutedEventHandler handler)
		{
			var uie = d as UIElement;
			if (uie != null)
			{
				uie.RemoveHandler(MouseLeaveDrawnElementEvent, handler);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AddMouseHoverDrawnElementHandler(DependencyObject d, DrawnElementRoutedEventHandler handler)
		{
			var uie = d as UIElement;
			if (uie != null)
			{
				uie.AddHandler(MouseHoverDrawnElementEvent, handler);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RemoveMouseHoverDrawnElementHandler(DependencyObject d, DrawnElementRoutedEventHandler handler)
		{
			var uie = d as UIElement;
			if (uie != null)
			{
				uie.RemoveHandler(MouseHoverDrawnElementEvent, handler);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetDelayMs(DependencyObject obj)
		{
			return (int) obj.GetValue(DelayMsProperty);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetDelayMs(DependencyObject obj, int value)
		{
			obj.SetValue(DelayMsProperty, value);
		}

        public delegate void DrawnElementRoutedEventHandler(object sender, DrawnElementEventArgs e);

        /// <summary>
        /// Static, so one pointer state is shared by all enabled containers in the application.
        /// </summary>
        private static FrameworkElement lastContainer;
        private static object lastDrawnElement;
    }
}
