/*
 * Lets an object learn an element's rendered size: once an IActualSizeObserver is attached, each
 * later SizeChanged of that element copies its ActualHeight and ActualWidth into the observer.
 */
using System.Windows;

namespace ZenreVex.Common
{
	public class ActualSizeHelper
	{
		public static readonly DependencyProperty ActualSizeObserverProperty;

		public static IActualSizeObserver GetActualSizeObserver(DependencyObject obj)
		{
			return (IActualSizeObserver) obj.GetValue(ActualSizeObserverProperty);
		}

		public static void SetActualSizeObserver(DependencyObject obj, IActualSizeObserver value)
		{
			obj.SetValue(ActualSizeObserverProperty, value);
		}

		static ActualSizeHelper()
		{
			// With a null default, the change callback runs only when a non-null observer is set.
			ActualSizeObserverProperty = DependencyProperty.RegisterAttached("ActualSizeObserver", typeof(IActualSizeObserver), typeof(ActualSizeHelper),
			 new PropertyMetadata(null, OnActualSizeObserverChanged));
		}

		private static void OnActualSizeObserverChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var element = d as FrameworkElement;
			var observer = GetActualSizeObserver(d);
			if (observer != null)
			{
				// The handler captures the observer read just above, and the observer gets values
				// only when the element is first laid out or resized.
				element.SizeChanged += (s, e1) =>
				{
					observer.ActualHeight = element.ActualHeight;
					observer.ActualWidth = element.ActualWidth;
				};
			}
		}
	}
}
