/*
 * Hosts a popup's content in a borderless, transparent window that sizes itself to that content.
 * GetRootView creates the window and switches on, through attached helpers, moving by mouse,
 * fitting to the monitor, and closing on left or right click; when PinOnMoved is set, moving the
 * window also pins it. AddChild then places a single child as the window content, with a margin,
 * top-left alignment and a drop shadow.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;

namespace ZenreVex.DataView
{
    public partial class PopupWindowLogical : FrameworkElementLogical
    {
        /// <summary>
        /// Read only inside GetRootView, so it must be set before the window is built; changing it
        /// later does not affect an existing window.
        /// </summary>
        public bool PinOnMoved;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override FrameworkElement GetRootView()
        {
            var wnd = new Window
            {
                AllowsTransparency = true,
                WindowStyle = WindowStyle.None,
                Background = Brushes.Transparent,
                SizeToContent = SizeToContent.WidthAndHeight,
                SnapsToDevicePixels = true,
            };

            MovingHelper.SetEnabled(wnd, true);
            MovingHelper.SetMoveByLeftMouse(wnd, true);
            MovingHelper.SetContainerType(wnd, MovingHelper.ContainerTypes.Stats);
            WindowPositionHelper.SetAdjustPositionToFitMonitor(wnd, true);

            if (PinOnMoved)
            {
                MovingHelper.AddMovedHandler(wnd, (o, args) => { PinableWindowHelper.SetIsPinned(wnd, true); });
            }

            MovingHelper.ToMoveByRightMouse(wnd, true);
            WindowAttachedProperties.ToCloseOnRightClick(wnd, true);
            WindowAttachedProperties.ToCloseOnLeftClick(wnd, true);

            return wnd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            // rootView must be the Window returned by GetRootView: for any other element the cast
            // yields null and setting Content throws a NullReferenceException. Each call replaces
            // any earlier content.
            child.Margin = new Thickness(20);

            (rootView as Window).Content = child;
            child.VerticalAlignment = VerticalAlignment.Top;
            child.HorizontalAlignment = HorizontalAlignment.Left;

            // The colour string is ARGB, so this is black at alpha 0x7F (127 of 255); a Direction
            // of 270 casts the shadow straight down, 4 units from the child.
            child.Effect = new DropShadowEffect
            {
                Color = (Color)ColorConverter.ConvertFromString("#7F000000"),
                Direction = 270,
                BlurRadius = 15,
                ShadowDepth = 4,
            };
        }
    }
}
