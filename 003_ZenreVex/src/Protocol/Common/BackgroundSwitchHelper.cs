/*
 * Swaps an element's background on hover. Setting SecondaryBackground hooks MouseEnter and
 * MouseLeave, which animate to SecondaryBackground on enter and back to InitialBackground on
 * leave, so InitialBackground should hold the resting brush.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Common;

namespace ZenreVex.Common
{
	public class BackgroundSwitchHelper
	{
		public static readonly DependencyProperty InitialBackgroundProperty;

		public static readonly DependencyProperty SecondaryBackgroundProperty;

		public static Brush GetInitialBackground(DependencyObject obj)
		{
			return (Brush) obj.GetValue(InitialBackgroundProperty);
		}

		public static void SetInitialBackground(DependencyObject obj, Brush value)
		{
			obj.SetValue(InitialBackgroundProperty, value);
		}

		public static Brush GetSecondaryBackground(DependencyObject obj)
		{
			return (Brush) obj.GetValue(SecondaryBackgroundProperty);
		}

		public static void SetSecondaryBackground(DependencyObject obj, Brush value)
		{
			obj.SetValue(SecondaryBackgroundProperty, value);
		}

		static BackgroundSwitchHelper()
		{
			// InitialBackground has no change callback and is only read by OnMouseLeave.
			InitialBackgroundProperty = DependencyProperty.RegisterAttached("InitialBackground", typeof(Brush), typeof(BackgroundSwitchHelper),
				new PropertyMetadata());
			// Only this callback wires the mouse handlers, so the switch does nothing until
			// SecondaryBackground is set.
			SecondaryBackgroundProperty = DependencyProperty.RegisterAttached("SecondaryBackground", typeof(Brush), typeof(BackgroundSwitchHelper),
				new PropertyMetadata(null, OnSecondaryBackgroundChanged));
		}

		private static void OnSecondaryBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var item = d as FrameworkElement;
			// The handlers read both brushes from the sender on each event, so later changes to
			// either value apply at the next enter or leave.
			item.MouseEnter += OnMouseEnter;
			item.MouseLeave += OnMouseLeave;
		}

		private static void OnMouseLeave(object sender, MouseEventArgs e)
		{
			sender.Cast<UIElement>().AnimateBackground(GetInitialBackground(sender as UIElement));
		}

		private static void OnMouseEnter(object sender, MouseEventArgs e)
		{
			sender.Cast<UIElement>().AnimateBackground(GetSecondaryBackground(sender as UIElement));
		}
	}
}
