/*
 * Wires a WPF element so that hovering over it opens a popup window from the supplied factory,
 * handing hover and mouse-leave handling to PopupTreeHelper and MouseHovering.
 */
using System;
using System.Windows;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
	public class PopupTreeController
	{
		private readonly Func<Window> getPopupWindowFunc;

		public PopupTreeController(UIElement el, Func<Window> getPopupWindowFunc, int mouseHoverDelayMs = 0)
		{
			PopupTreeHelper.SetCreatePopupFunc(el, getPopupWindowFunc);
			MouseHovering.SetEnable(el, true);
			MouseHovering.AddMouseHoverHandler(el, PopupTreeHelper.OnMouseHovered);

			// A delay of zero leaves the element's delay setting in MouseHovering unchanged.
			if (mouseHoverDelayMs != 0)
				MouseHovering.SetDelayMs(el, mouseHoverDelayMs);

			el.MouseLeave += PopupTreeHelper.OnMousLeaveRootElement;
		}

		/// <summary>
		/// FrameworkContentElement does not derive from UIElement, so it needs its own overload
		/// with the same wiring.
		/// </summary>
		public PopupTreeController(FrameworkContentElement el, Func<Window> getPopupWindowFunc, int mouseHoverDelayMs = 0)
		{
			PopupTreeHelper.SetCreatePopupFunc(el, getPopupWindowFunc);
			MouseHovering.SetEnable(el, true);
			MouseHovering.AddMouseHoverHandler(el, PopupTreeHelper.OnMouseHovered);

			if (mouseHoverDelayMs != 0)
				MouseHovering.SetDelayMs(el, mouseHoverDelayMs);

			el.MouseLeave += PopupTreeHelper.OnMousLeaveRootElement;
		}
	}
}
