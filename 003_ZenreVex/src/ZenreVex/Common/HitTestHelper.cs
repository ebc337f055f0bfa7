/*
 * Finds what lies under the mouse pointer and lifts content elements, such as text runs, up to the
 * UIElement that hosts them.
 */
using System.Windows;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
	public class HitTestHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DependencyObject GetDependencyObjectUnderMouse()
		{
			return (DependencyObject)Mouse.DirectlyOver;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIElement GetElementUnderMouse()
		{
			return FindParentUiElement(Mouse.DirectlyOver);
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public static UIElement FindParentUiElement(object element)
		{
			// Content elements climb their logical Parent until a UIElement is reached; null or
			// any other type gives null.
			return element switch
			{
				UIElement ui => ui,
				FrameworkContentElement el => FindParentUiElement(el.Parent),
				_ => null
			};
		}
	}
}
