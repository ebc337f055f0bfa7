using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
	public static partial class UIElementExtensions
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static WrapPanel PackedIntoWrapPanel(this UIElement el)
		{
			var panel = new WrapPanel();
			panel.Children.Add(el);
			return panel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T WithOpacity<T>(this T el, double opacity) where T : UIElement
		{
			el.Opacity = opacity;
			return el;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T WithMaxHeight<T>(this T el, double maxHeight) where T : FrameworkElement
		{
			el.MaxHeight = maxHeight;
			return el;
		}
	}
}
