/*
 * Treats a popup tab placement as vertical only when it is LeftTop; every other placement value
 * counts as horizontal.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.Model
{
    public static class PopupTabsPlacementExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsVertical(this PopupTabsPlacement placement)
        {
            return placement == PopupTabsPlacement.LeftTop;
        }
    }
}
