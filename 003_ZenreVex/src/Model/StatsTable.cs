/*
 * Holds a protobuf-serialized grid of stats cells, kept as a flat list addressed by column and row
 * alongside the row and column counts. Cells are found by linear search on their coordinates, and
 * the sorted views order them with StatsTableCellComparer. ReplaceCell swaps a cell in place and
 * drops any cells that a spanning cell covers. The export helpers take a header name from the
 * first text cell in a range, and the filter and stats queries merge each cell's lists into one
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Common;
using ZenreVex.Model.Interfaces;
using JetBrains.Annotations;
using ProtoBuf;
using ZenreVex.Model.Helpers;

namespace ZenreVex.Model {
	[ProtoContract]
	public partial class StatsTable: ProtoObject, IHasFiltersToImport, IHasDisplayFilters, IHasRequiredStatsToImport {
		[ProtoMember(1)] public int RowCount;
		[ProtoMember(2)] public int ColumnCount;
		[ProtoMember(3)] public List<StatsTableCell> Cells;
		[ProtoMember(4)] public bool DisplayAsTableInHud;

		/// <summary>
		/// Appends one text cell per new row in every existing column, numbering on from the
		/// current RowCount; with RowCount 2 and count 3, each column gains rows 2, 3 and 4.
		/// </summary>
		public void AddRows(int count) {
			for (int column = 0; column < ColumnCount; column++) {
				for (int row = RowCount; row < count + RowCount; row++) {
					Cells.Add(new StatsTableCell {
						Column = column,
						Row = row,
						Content = new TextCellContent(),
					});
				}
			}

			// Updated only after the loop, because the inner loop bounds read the old RowCount.
			RowCount += count;
		}

		public IEnumerable<StatsTableCell> TextCells => Cells.Where(x => x.TextContent != null && !string.IsNullOrEmpty(x.TextContent.Text));
		public IEnumerable<StatsTableCell> TextCellsSorted => TextCells.OrderBy(
			x => x, 
			new StatsTableCellComparer());
		public IEnumerable<StatsTableCell> CellsSorted => Cells.OrderBy(
			x => x, 
			new StatsTableCellComparer());

		public StatsTableCell GetCell(int column, int row) {
			return Cells.FirstOrDefault(x => x.Column == column && x.Row == row);
		}

		public IEnumerable<StatsTableCell> GetCellsRange(int x, int y, int dx, int dy) {
			// Bounds are inclusive, so a dx or dy of zero selects a single column or row.
			return Cells.Where(cell => (x <= cell.Column && cell.Column <= x + dx) && (y <= cell.Row && cell.Row <= y + dy))
				.OrderBy(cell => cell, new StatsTableCellComparer());
		}

		public void ReplaceCell(StatsTableCell cell) {
			var found = Cells.FindIndex(x => x.Column == cell.Column && x.Row == cell.Row);
			// A cell at a position with no existing cell is ignored rather than added.
			if (found < 0)
				return;
			Cells[found] = cell;

			if (cell.ColumnSpan > 1 || cell.RowSpan > 1) {
				// Comparing by reference keeps the new cell while removing every other cell it
				// overlaps.
				Cells.RemoveAll(x => x != cell && x.Intersects(cell));
			}
		}
		
		public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true) {
			// Concatenates the ids from each cell without removing duplicates.
			return Cells.SelectMany(x => x.GetFiltersToImport(includeAssignedPopups));
		}

		public override string ToString() {
			return "StatsTable {" + ColumnCount + "," + RowCount + "}";
		}
		#region Export
		[CanBeNull]
		public string GetColumnName(StatsTableCell cell) {
			var result = GetCellsRange(cell.Column, 0, 0,cell.Column).OrderBy(x => x, new StatsTableCellComparer()).FirstOrDefault(x => x.TextContent != null);
			var text = (result?.TextContent)?.Text;
			// Turns multi-line header text into a single line.
			return text?.Replace("\n", " "); 
		}

		[CanBeNull]
		public string GetRowName(StatsTableCell cell) {
			var result = GetCellsRange(0, cell.Row, cell.Column,0).OrderBy(x => x, new StatsTableCellComparer()).FirstOrDefault(x => x.TextContent != null);
			var text = (result?.TextContent)?.Text;
			return text?.Replace("\n", " "); 
		}
		#endregion Export

		#region IHasDisplayFilters
		public IEnumerable<int> GetDisplayFiltersIds() {
			return Cells.SelectMany(x => x.GetDisplayFiltersIds());
		}
		#endregion

		#region IHasRequiredStatsToImport
		public IEnumerable<RequiredStats> GetRequiredStatsToImport() {
			return Cells.SelectMany(x => x.GetRequiredStatsToImport());
		}
		#endregion
	}
}
