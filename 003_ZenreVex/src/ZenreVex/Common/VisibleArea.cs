/*
 * While tracking is enabled on a ScrollViewer, keeps the attached CenterPoint at the centre of the
 * visible viewport in content coordinates, recomputed on each ScrollChanged.
 */
namespace ZenreVex.Common
{
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Controls;

	public class VisibleArea
	{
		public static readonly DependencyProperty IsTrackingEnabledProperty =
			DependencyProperty.RegisterAttached("IsTrackingEnabled", typeof (bool), typeof (VisibleArea), new PropertyMetadata(false, OnIsTrackingEnabledChanged));

		public static readonly DependencyProperty CenterPointProperty =
			DependencyProperty.RegisterAttached("CenterPoint", typeof (Point), typeof (VisibleArea), new PropertyMetadata(new Point()));

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetIsTrackingEnabled(DependencyObject obj)
		{
			return (bool) obj.GetValue(IsTrackingEnabledProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetIsTrackingEnabled(DependencyObject obj, bool value)
		{
			obj.SetValue(IsTrackingEnabledProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Point GetCenterPoint(DependencyObject obj)
		{
			return (Point) obj.GetValue(CenterPointProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetCenterPoint(DependencyObject obj, Point value)
		{
			obj.SetValue(CenterPointProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnIsTrackingEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Only a switch to true on a ScrollViewer hooks the event, and CenterPoint stays (0,0)
			// until the first scroll change.
			if ((bool) e.NewValue && d is ScrollViewer)
			{
				var sw = d as ScrollViewer;
				sw.ScrollChanged += (s, e1) =>
				{
					// Offset plus half the viewport on each axis: HorizontalOffset 100 with
					// ViewportWidth 400 gives X = 300; VerticalOffset 0 with ViewportHeight 200
					// gives Y = 100.
					SetCenterPoint(d, new Point(sw.HorizontalOffset + sw.ViewportWidth/2, sw.VerticalOffset + sw.ViewportHeight/2));
				};
			}
		}
	}
}
