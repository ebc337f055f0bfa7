/*
 * Bundles a list of stats table cells with a cut flag, their parent table and a starting column
 * and row, all set by the constructor into public, writable fields.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public class CopyStatsTableCellsData
    {
        public List<StatsTableCell> Cells;
        public bool ToCut;
        public StatsTableViewModel ParentTable;
        /// <summary>
        /// Column and row are stored as given, with no check against the parent table's size.
        /// </summary>
        public int InitialColumnInParentTable;
        public int InitialRowInParentTable;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CopyStatsTableCellsData(List<StatsTableCell> cells, bool toCut, StatsTableViewModel parentTable, int initialColumn, int initialRow)
        {
            Cells = cells;
            ToCut = toCut;
            ParentTable = parentTable;
            InitialColumnInParentTable = initialColumn;
            InitialRowInParentTable = initialRow;
        }
    }
}
