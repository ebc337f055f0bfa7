/*
 * Holds the mutable state that the builder's chained methods share: the table cursor, the
 * base-stat context, pending stat changes, the last filter placed, a count of placed stats,
 * captured expression arguments, per-cell markers, and three cell selections that are independent
 * of one another.
 */
using System;
using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Model.Builders;

namespace ZenreVex.Packages
{
	public partial class PopupStatBuilder
	{
	    private readonly StatBuilderContext _context;
	    public StatsTableCursor Cursor;

	    private StatChangesBuilder _statChanges;
	    private Factory<Filter> _factory;

        /// <summary>
        /// Each SetStat and SetExpressionStat overload increments this when it writes a stat into a
        /// cell.
        /// </summary>
        public int CreatedStats = 0;

        public int ExpressionArgument1;
        public int ExpressionArgument2;
        public string ExpressionStatParameters;

        #region Last stat context

        public Filter _lastFilter;

        public Filter GetLastFilterOrThrow()
	    {
	        if (_lastFilter == null) throw new InvalidOperationException("_lastFilter is null");
	        return _lastFilter;
	    }

        #endregion

        #region Base stat context

        public bool AllowSetStatIntoAnyCell = false;

        #endregion

        #region Cells markers
        private Dictionary<StatsTableCell, List<CellBuildMarkers>> _cellsMarkers = new Dictionary<StatsTableCell, List<CellBuildMarkers>>();
	    #endregion

        #region Selection

        IEnumerable<StatsTableCell> SelectedCells;
	    IEnumerable<StatsTableCell> SelectedCellsSecondary;
        IEnumerable<StatsTableCell> SelectedCells2;

        #endregion
    }
}
