using ZenreVex.Model;

namespace ZenreVex
{
    public partial class ColorMarkerResult
    {
        /// <param name="isAutomated">True when the marker was chosen by the program (reg/fish), false when the user set it.</param>
        public ColorMarkerResult(ColorMarker colorMarker, bool isAutomated)
        {
            ColorMarker = colorMarker;
            IsAutomated = isAutomated;
        }
    }
}
