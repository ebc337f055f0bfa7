/*
 * Wraps a UI element in a new container and returns that container: a dark-styled scroll viewer, a
 * clipping border, a plain border with a background, or an expander with a white left-side arrow.
 * Each helper makes the element the container's child or content, so the element must not already
 * have a parent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.CompilerServices;

using ObteTia;

using Common;


namespace ZenreVex.Common
{
	public static partial class UIElementExtensions
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ScrollViewer PackedIntoDarkScrollViewer(this UIElement el, bool focusable = false)
		{
			// FindResource throws if the style key is missing, and the vertical scroll bar shows
			// only when content overflows.
			return new ScrollViewer
			{
				VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
				Style = Application.Current.FindResource("ScrollViewerDarkStyle") as Style,
				Focusable = focusable,
				Content = el
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ClippingBorder PackIntoClippingBorder(this UIElement el, double cornerRadius = 3)
		{
			return new ClippingBorder
			{
				Child = el,
				CornerRadius = new CornerRadius(5)
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Border PackIntoBorder(this UIElement el, Brush background, double corderRadius = 3)
		{
			return new Border
			{
				Child = el,
				Background = background
			};
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public static MaterialExpander PackedIntoExpander(this UIElement el, string? header = null)
		{
			return new MaterialExpander
			{
				Content = el,
				Header = header,
				ArrowDock = Dock.Left,
				ExpanderArrowBrush = Brushes.White,
				Foreground = Brushes.White
			};
		}
	}
}
