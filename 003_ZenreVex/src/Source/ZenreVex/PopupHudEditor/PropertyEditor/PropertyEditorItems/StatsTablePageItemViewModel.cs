/*
 * Moves and resizes a stats table item with undo support. Shift pushes the inverse shift to the
 * undo manager, moves the bounds, and on a size change spreads the size delta as padding over the
 * table's cells. CanShift checks that the same padding change keeps each non-diagram cell's
 * padding positive. A small view model holds a thumb index that raises change notification.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using System;
using System.Linq;
using System.Windows;

namespace ZenreVex.PopupHudEditor
{
	public partial class StatsTablePageItemViewModel : StatPageItemViewModel
	{
		private readonly StatsTableViewModel table;

		private readonly UndoRedoManager undoRedoManager;

		private UndoTransaction undoTransaction;
		public override bool CanShift(Common.DeltaSize delta)
		{
			// A pure move changes no padding, so it is always allowed.
			if (delta.Width.IsAlmostZero() && delta.Height.IsAlmostZero())
				return true;
			var shift = new { deltaPadding = ToTableDeltaPadding(delta, table.ColumnsCount, table.RowsCount) };
			// Diagram cells are skipped here and in Shift, so their padding never changes.
			return table.Cells.Where(x => !(x.Content is PostflopDiagramCellContentViewModel)).All(x => x.Padding.Shift(shift.deltaPadding).IsPositive());
		}

		public override void Shift(Common.DeltaSize delta)
		{
			// The negated delta is recorded before any change, so undo replays Shift in reverse.
			undoRedoManager.Push<StatsTablePageItemViewModel>(x => x.Shift(delta.GetMultiplied(-1)), this, "");
			Bounds.X += delta.X;
			Bounds.Y += delta.Y;
			if (!delta.Width.IsAlmostZero() || !delta.Height.IsAlmostZero())
			{
				var deltaPadding = ToTableDeltaPadding(delta, table.ColumnsCount, table.RowsCount);
				table.Cells.Where(x => !(x.Content is PostflopDiagramCellContentViewModel)).ForEach(x => { x.Padding = x.Padding.Shift(deltaPadding); });
				// NaN dimensions are left untouched.
				if (!double.IsNaN(Bounds.Width))
					Bounds.Width += delta.Width;
				if (!double.IsNaN(Bounds.Height))
					Bounds.Height += delta.Height;
			}
			Bounds.X = Bounds.X.Rounded();
			Bounds.Y = Bounds.Y.Rounded();
		}
		private Thickness ToTableDeltaPadding(Common.DeltaSize delta, int columnsCount, int rowsCount)
		{
			var deltaPadding = new Thickness();
			// An unchanged X means the right edge moved. For example, a width delta of 30 with X 0
			// and 3 columns gives each cell 10 more right padding.
			if (!delta.Width.IsAlmostZero())
			{
				if (delta.X.IsAlmostZero())
					deltaPadding = deltaPadding.Shift(0, 0, delta.Width, 0);
				else
					deltaPadding = deltaPadding.Shift(delta.Width, 0, 0, 0);
			}
			if (!delta.Height.IsAlmostZero())
			{
				if (delta.Y.IsAlmostZero())
					deltaPadding = deltaPadding.Shift(0, 0, 0, delta.Height);
				else
					deltaPadding = deltaPadding.Shift(0, delta.Height, 0, 0);
			}
			// Horizontal sides are split by column count and vertical sides by row count.
			return deltaPadding.Divide(columnsCount, rowsCount, columnsCount, rowsCount);
		}
	}
	public class StatsTableThumbViewModel : ObservableObject
	{
		private int index;

		public int Index
		{
			get { return index; }
			set
			{
				index = value;
				RaisePropertyChanged(nameof(Index));
			}
		}
	}
}
