using System.Collections.Generic;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class ConfigPopupHudEditor
    {
        /// <summary>No table size added nor background picked yet in the editor; protobuf fills what was saved.</summary>
        public ConfigPopupHudEditor()
        {
            LastAddedTableSizes = new List<TableSize>();
            LastSelectedBackgrounds = new List<string>();
        }
    }
}
