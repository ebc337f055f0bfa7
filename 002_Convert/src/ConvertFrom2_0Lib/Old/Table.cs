/*
 * A grid of TableCell entries with its dimensions and a HUD display flag.
 */
using System.Collections.Generic;
using System.Linq;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class Table : ProtoObject
    {
        [ProtoBuf.ProtoMember(1)]
        public int RowCount;
        [ProtoBuf.ProtoMember(2)]
        public int ColumnCount;
        [ProtoBuf.ProtoMember(3)]
        public List<TableCell> Cells;
        [ProtoBuf.ProtoMember(4)]
        public bool DisplayAsTableInHud;
 
        /// <summary>
        /// Matches only each cell's start Row and Column, so a spot covered by another cell's span
        /// returns null.
        /// </summary>
        public TableCell GetCell(int column, int row)
        {
            return this.Cells.FirstOrDefault(x => x.Column == column && x.Row == row);
        }
    }
}
