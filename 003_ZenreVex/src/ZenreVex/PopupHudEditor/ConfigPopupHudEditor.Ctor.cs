using System.Collections.Generic;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class ConfigPopupHudEditor
    {
        /// <summary>
        /// No table size added nor background picked yet in the editor; protobuf fills what was saved. A postflop
        /// diagram added to a table ("Postflop diagram" in a cell's menu) is a new one over 10 cells of a row, the
        /// size of its preview (250 x 20, cells of 25 wide); its options left to the config's.
        /// </summary>
        public ConfigPopupHudEditor()
        {
            LastAddedTableSizes = new List<TableSize>();
            LastSelectedBackgrounds = new List<string>();
            LastPostflopDiagramInfo = new PostflopDiagramDragInfo { Diagram = new PostflopDiagramCellContent(), Columns = 10, Rows = 1 };
        }
    }
}
