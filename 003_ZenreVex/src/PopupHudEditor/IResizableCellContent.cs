using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A cell content that can be resized over several cells of a stats table.
    /// </summary>
    public interface IResizableCellContent
    {
        StatsTableCellViewModel ParentCell { get; }

        RectViewModel ResizingContainerBounds { get; }

        RectViewModel HighlightingRectBounds { get; set; }

        void SetParentCell(StatsTableCellViewModel cell);
    }
}
