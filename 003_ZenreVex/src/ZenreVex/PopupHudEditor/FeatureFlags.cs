using System.Collections.Generic;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Switches of the editor's features by number. On: 456 (dropping a dragged item into the popup it is over),
    /// 460 (finding that popup while dragging).
    /// </summary>
    public static class FeatureFlags
    {
        private static readonly HashSet<int> Enabled = new HashSet<int> { 456, 460 };

        public static bool IsEnabled(int feature)
        {
            return Enabled.Contains(feature);
        }
    }
}
