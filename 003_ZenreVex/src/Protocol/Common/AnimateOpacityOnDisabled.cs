/*
 * Fades an element to opacity 0.3 when it becomes disabled and back to 1.0 when it is re-enabled,
 * with an exponential ease-in-out and a duration argument of 300. Setting the attached Enable flag
 * to true is what hooks the element's IsEnabledChanged event.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Common;

namespace ZenreVex.Common
{
	public class AnimateOpacityOnDisabled
	{
		public static readonly DependencyProperty EnableProperty;

		public static bool GetEnable(DependencyObject obj)
		{
			return (bool) obj.GetValue(EnableProperty);
		}

		public static void SetEnable(DependencyObject obj, bool value)
		{
			obj.SetValue(EnableProperty, value);
		}

		static AnimateOpacityOnDisabled()
		{
			EnableProperty = DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(AnimateOpacityOnDisabled),
			 new PropertyMetadata(false, OnOpacityEnableChanged));
		}

		private static void OnOpacityEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Only a change to true subscribes, and the current IsEnabled state is not applied
			// here, so fading starts with the next enable or disable.
			if ((bool) e.NewValue)
			{
				(d as UIElement).IsEnabledChanged += OnIsEnabledChanged;
			}
		}

		private static void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// NewValue is the element's new IsEnabled state.
			if ((bool) e.NewValue)
			{
				sender.Cast<UIElement>().AnimateOpacity(1.0, 300,
					new ExponentialEase {EasingMode = EasingMode.EaseInOut});
			}
			else
			{
				sender.Cast<UIElement>().AnimateOpacity(0.3, 300,
					new ExponentialEase {EasingMode = EasingMode.EaseInOut});
			}
		}
	}
}
