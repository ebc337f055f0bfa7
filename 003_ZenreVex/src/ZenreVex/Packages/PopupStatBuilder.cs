/*
 * Moves a cursor over a stats table and writes filter stats and expression stats into its cells,
 * returning the same builder so calls can be chained. A typical chain moves the cursor, takes a
 * base filter from the current cell or sets one, clones and alters it, and stores the result's id
 * in a cell. Unless AllowSetStatIntoAnyCell is set, a stat may only go into a text cell reading
 * "99". Selection methods build cell sequences, and the ForEach loops walk them by moving the
 * cursor to each cell before running the caller's action. Display-option methods replace or edit a
 * cell's options, or hide the first row or column of the table.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Model.Builders;

namespace ZenreVex.Packages
{
    public partial class PopupStatBuilder
    {
        /// <summary>
        /// Reads the base through the context's OrThrow getter rather than its field. A chain must
        /// call RetreiveBaseStat or SetBaseStat before using this.
        /// </summary>
        public Filter BaseStat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _context.GetBaseFilterOrThrow(); }
        }

        public ExpressionStat BaseExpressionStat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _context.GetBaseExpressionStatOrThrow(); }
        }

        // cursor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder Move(Action<StatsTableCursor> moveCursor)
        {
            // Passes the shared cursor to the caller, so a cursor operation that has no wrapper
            // below can still be used in a chain.
            moveCursor(Cursor);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveDown(int dy = 1)
        {
            Cursor.Down(dy);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveLeft(int dx = 1)
        {
            // Negates the distance, so MoveLeft(2) becomes MoveRight(-2) and both directions go
            // through the same cursor call.
            return MoveRight(-dx);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveRight(int dx = 1)
        {
            Cursor.Right(dx);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveUp(int dy = 1)
        {
            Cursor.Up(dy);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveRightTo99If(bool condition, int count = 1)
        {
            // The SetRigt family passes !AllowSetStatIntoAnyCell here. With that flag set, the
            // cursor steps exactly one cell right. Otherwise RightTo99 runs count times.
            if (!condition) return MoveRight(1);
            return MoveRightTo99(count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveRightTo99(int count = 1)
        {
            // A count of zero or less leaves the cursor where it is.
            for (var i = 0; i < count; i++)
            {
                Cursor.RightTo99();
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveDownTo99(int count = 1)
        {
            for (var i = 0; i < count; i++)
            {
                Cursor.DownTo99();
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveToRowUp(String rowName)
        {
            Cursor.ToRowUp(rowName);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveToRowDown(String rowName, int count = 1)
        {
            // Repeats the row search count times, so count 2 moves to the second matching row
            // below instead of the first.
            for (var i = 0; i < count; i++)
            {
                Cursor.ToRowDown(rowName);
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveToColumnRight(String columnName)
        {
            Cursor.ToColumnRight(columnName);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveTo(String cellName, bool ignoreCase = true)
        {
            Cursor.To(cellName, ignoreCase);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveToStart()
        {
            // Sends the cursor to the table's top-left cell at column 0, row 0.
            Cursor.To(0, 0);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveToColumnStart()
        {
            Cursor.ToColumnStart();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder MoveToRowStart()
        {
            Cursor.ToRowStart();
            return this;
        }

        // ctx
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder RetreiveBaseStat()
        {
            // Makes the stat in the current cell the base. CloneBase, BaseStat, SetWonPercent and
            // the action and change-set SetStat overloads all start from this base.
            _context.BaseFilter = Cursor.RetrieveStatOrThrow();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder RetreiveBaseExpressionStat()
        {
            // Stores the current cell's expression stat in the context, where BaseExpressionStat
            // reads it.
            _context.BaseExpressionStat = Cursor.RetrieveExpressionStatOrThrow();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetBaseStat(Filter filter)
        {
            _context.BaseFilter = filter;
            return this;
        }

        // stat change
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder ReadStatChanges(Action<StatChangesBuilder> action)
        {
            // Places the pending change builder on the current cell before the action runs.
            // Whatever the action adds stays pending until SetStat(bool) applies it or a reset
            // discards it.
            _statChanges.MoveTo(Cursor.Cell);

            action.Invoke(_statChanges);
            return this;
        }

        // optimized stat setters
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetFoldCallRaise()
        {
            // Writes three clones of the base across the row: the folds variant at the cursor,
            // then the calls and raises variants, each after a SetRigt move. Each variant gets a
            // fresh CloneBase, so none of them inherits another's changes.
            return SetStat(CloneBase().VillainRaises.PlayerFolds).SetRigt(CloneBase().VillainRaises.PlayerCalls).SetRigt(CloneBase().VillainRaises.PlayerRaises);
        }
 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetRigt(StatBuilder statBuilder, bool assertCellContent = true)
        {
            // Moves before writing, while SetStat writes at the cursor. This is the only SetRigt
            // overload that passes the assert flag through.
            return this.MoveRightTo99If(!AllowSetStatIntoAnyCell).SetStat(statBuilder.Build(), assertCellContent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetRigt(Filter filter)
        {
            return this.MoveRightTo99If(!AllowSetStatIntoAnyCell).SetStat(filter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetRigt(ExpressionBuilder statBuilder)
        {
            // Routes through the ExpressionBuilder overload of SetExpressionStat, which builds the
            // stat with BuildStat(null).
            return this.MoveRightTo99If(!AllowSetStatIntoAnyCell).SetExpressionStat(statBuilder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetRigt(ExpressionStat stat)
        {
            return this.MoveRightTo99If(!AllowSetStatIntoAnyCell).SetExpressionStat(stat);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetRigt(string stat)
        {
            return this.MoveRightTo99If(!AllowSetStatIntoAnyCell).SetStat(stat);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetRigt(Func<StatBuilder, StatBuilder> action)
        {
            return this.MoveRightTo99If(!AllowSetStatIntoAnyCell).SetStat(action);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetDown(Func<StatBuilder, StatBuilder> action)
        {
            // Always moves exactly one row down, whatever AllowSetStatIntoAnyCell says, unlike the
            // SetRigt family.
            return this.MoveDown().SetStat(action);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetDown(Filter filter)
        {
            return this.MoveDown().SetStat(filter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetDown(StatBuilder statBuilder)
        {
            // Builds the stat and writes it with the default assertCellContent of true.
            return this.MoveDown().SetStat(statBuilder.Build());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetDown(string stat)
        {
            return this.MoveDown().SetStat(stat);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetDown(ExpressionBuilder builder)
        {
            return this.MoveDown().SetExpressionStat(builder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetDown(ExpressionStat stat)
        {
            return this.MoveDown().SetExpressionStat(stat);
        }

        // stat setters
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetStat(ExpressionStat stat)
        {
            // Expression stats always go through SetExpressionStat, which has no per-call switch
            // for the cell check.
            return SetExpressionStat(stat);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetStat(ExpressionBuilder statBuilder)
        {
            return SetExpressionStat(statBuilder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetStat(StatBuilder statBuilder, bool assertCellContent = true)
        {
            return SetStat(statBuilder.Build(), assertCellContent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetStat(string statName)
        {
            // Finds the filter by name through the Filter repository taken from the workflow, then
            // writes it like any existing filter.
            return SetStat(global::Common.Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(statName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetStat(Func<StatBuilder, StatBuilder> action, string name = null, bool assertCellContent = true)
        {
            // Clones the base under the given name and lets the action change the clone before it
            // is built. The third argument to Clone is true exactly when no name is supplied.
            var f = action.Invoke(StatBuilder.Clone(_context.GetBaseFilterOrThrow(), name, name == null)).Build();
            if (assertCellContent)
	            AssertCellForInsert(Cursor.Cell, f);
            // Only the filter id goes into the cell. The filter object itself is kept in
            // _lastFilter for CloneLast and GetLastFilterOrThrow.
            Cursor.Cell.SetFilter(f.Id);
            CreatedStats++;

            _lastFilter = f;

            // Unlike the Filter and bool overloads, this one leaves pending stat changes
            // untouched.
            return this;
        }

        /// <summary>
        /// applies <see cref="_statChanges"/> to clone of <see cref="_context.BaseFilter"/>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetStat(bool assertCellContent = true)
        {
            // Clones the base through the factory, applies the pending change set to the clone,
            // and saves it with SaveEntity before the cell takes its id.
            var f = _factory.CloneObject(_context.GetBaseFilterOrThrow());

            _statChanges.Changes.ApplyToFilter(f);

            f.SaveEntity();

            if (assertCellContent)
	            AssertCellForInsert(Cursor.Cell, f);
            Cursor.Cell.SetFilter(f.Id);
            CreatedStats++;

            _lastFilter = f;
            // Clears the applied changes, so the next SetStat(bool) starts from an empty change
            // set on the same table.
            ResetStatChanges();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetStat(Filter filter, bool assertCellContent = true)
        {
            if (assertCellContent)
	            AssertCellForInsert(Cursor.Cell, filter);
            // The filter is written as it is, without cloning, so several cells can end up holding
            // the same filter id.
            Cursor.Cell.SetFilter(filter.Id);
            CreatedStats++;

            _lastFilter = filter;
            ResetStatChanges();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder CloneLast(string cloneName)
        {
            // Fails when this builder has not yet written a filter, because _lastFilter is set
            // only by the SetStat overloads.
            if (_lastFilter == null) throw new InvalidOperationException("_lastFilter is not defined");
            return StatBuilder.Clone(_lastFilter, cloneName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder CloneBase()
        {
            // Unlike the named overload, this reads the context's BaseFilter field directly
            // instead of going through GetBaseFilterOrThrow.
            return StatBuilder.Clone(_context.BaseFilter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilder CloneBase(string cloneName)
        {
            return StatBuilder.Clone(_context.GetBaseFilterOrThrow(), cloneName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder RetreiveExpressionArgument1(int dx = 0, int dy = 0)
        {
            // Stores the filter id of the cell at offset (dx, dy) from the cursor. It reads
            // .Value, so that cell is expected to hold a filter id.
            ExpressionArgument1 = Cursor.GetCell(dx, dy).ContentFilterId.Value;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder RetreiveExpressionArgument2(int dx = 0, int dy = 0)
        {
            ExpressionArgument2 = Cursor.GetCell(dx, dy).ContentFilterId.Value;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder RetrieveExpressionStatParameters(int dx = 0, int dy = 0)
        {
            // Takes the parameters part of the named filter's name at the offset. Once captured,
            // it stays set and SetExpressionStat applies it to every later expression stat.
            ExpressionStatParameters = PackageNameHelper.GetParametersString(Cursor.GetCell(dx, dy).ContentFilterId.Value.GetFilter().Name);
            return this;
        }

        // expression

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetWonPercentRight()
        {
            // Steps exactly one cell right, not to the next "99" cell. With
            // AllowSetStatIntoAnyCell off, that neighbouring cell must already read "99".
            return MoveRight().SetWonPercent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetWonPercent()
        {
            // Builds a won-percent expression from the base filter, read through BaseStat.
            return SetExpressionStat(ExpressionStat.CreateWonPercent(BaseStat));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetExpressionStat(String statName)
        {
            return SetExpressionStat(global::Common.Workflow.GetOrThrow<Repository<ExpressionStat>>().FindOrThrow(statName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetExpressionStatRight(ExpressionBuilder builder)
        {
            // Moves like SetRigt, then builds the expression stat with BuildStat(null) and writes
            // it.
            return this.MoveRightTo99If(!AllowSetStatIntoAnyCell).SetExpressionStat(builder.BuildStat(null));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetExpressionStatRight(String statName)
        {
            return this.MoveRightTo99If(!AllowSetStatIntoAnyCell).SetExpressionStat(statName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetExpressionStat(ExpressionBuilder builder)
        {
            return SetExpressionStat(builder.BuildStat(null));
        }

        /// <summary>
        /// set expression stat
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SetExpressionStat(ExpressionStat stat)
        {
            // Substitutes any captured parameters into the stat's name. This changes the stat
            // object the caller passed in.
            if (ExpressionStatParameters != null)
            {
                stat.Name = PackageNameHelper.ReplaceParameters(stat.Name, ExpressionStatParameters);
            }

            // This check runs on every call. Only AllowSetStatIntoAnyCell skips it, so a rejected
            // cell throws before the stat reaches the repository.
            AssertCellForInsert(Cursor.Cell, stat);
            Cursor.Cell.SetStat<ExpressionStat>(stat.Id);
            // Adds and saves the stat in the ExpressionStat repository after its id is set in the
            // cell. Unlike the filter setters, this leaves _lastFilter unchanged.
            global::Common.Workflow.Get<Repository<ExpressionStat>>().AddAndSave(stat);
            CreatedStats++;

            return this;
        }

        #region Internal logic

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder ResetStatChanges()
        {
            // Replaces pending changes with a new builder for the context's table. ReadStatChanges
            // later positions it on a cell.
            _statChanges = new StatChangesBuilder(_context.Table);
            return this;
        }

        #endregion

        #region Selection

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SelectAllStatCells()
        {
            // Where is lazy, so the ContainsValidFilter test runs when a loop enumerates the
            // selection. The selection therefore reflects cell contents at that moment, not at
            // this call.
            SelectedCells = Cursor.Table.Cells.Where(x => x.ContainsValidFilter);
            return this;
        }

        public PopupStatBuilder SelectCell
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return SelectCells(0, 0); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SelectCells(int dx, int dy)
        {
            // Replaces the primary selection with the range that starts at the cursor and spans
            // the offsets dx and dy.
            SelectedCells = Cursor.GetCellsRange(dx, dy);
            return this;
        }

        public PopupStatBuilder SelectCell2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return SelectCells2(0, 0); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SelectCells2(int dx, int dy)
        {
            SelectedCells2 = Cursor.GetCellsRange(dx, dy);
            return this;
        }

        public PopupStatBuilder SelectCellSecondary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return SelectCellsSecondary(0, 0); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SelectCellsSecondary(int dx, int dy)
        {
            SelectedCellsSecondary = Cursor.GetCellsRange(dx, dy);
            return this;
        }

        public PopupStatBuilder AddCellToSelection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AddToSelection(0, 0); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder AddToSelection(int dx, int dy)
        {
            // With no selection yet, the range alone becomes the selection. Otherwise Union
            // appends it and leaves out cells that are already selected.
            SelectedCells = SelectedCells?.Union(Cursor.GetCellsRange(dx, dy)) ?? Cursor.GetCellsRange(dx, dy);
            return this;
        }

        public PopupStatBuilder AddCellToSelection2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AddToSelection2(0, 0); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder AddToSelection2(int dx, int dy)
        {
            // Does the same as AddToSelection, for the second selection.
            SelectedCells2 = SelectedCells2?.Union(Cursor.GetCellsRange(dx, dy)) ?? Cursor.GetCellsRange(dx, dy);
            return this;
        }

        public PopupStatBuilder AddCellToSecondarySelection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AddToSecondarySelection(0, 0); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder AddToSecondarySelection(int dx, int dy)
        {
            // Does the same as AddToSelection, for the secondary selection.
            SelectedCellsSecondary = SelectedCellsSecondary?.Union(Cursor.GetCellsRange(dx, dy)) ?? Cursor.GetCellsRange(dx, dy);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SelectCellsUntilRowEnd()
        {
            // The offset counts the columns right of the cursor. With 10 columns and the cursor at
            // X = 3, dx = 10 - 3 - 1 = 6, which reaches the last column, X = 9.
            SelectedCells = Cursor.GetCellsRange(Cursor.Table.ColumnCount - Cursor.X - 1, 0);
            return this;
        }

        public PopupStatBuilder AvoidSplitByPositions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return SetMarker(CellBuildMarkers.AvoidSplitByPositions); }
        }

        /// <summary>
        /// splitby by list can be in several cell, select what cell should be not used now
        /// </summary>
        public PopupStatBuilder SetMarker(CellBuildMarkers marker)
        {
            // Records the marker against the current cell. HasMarker reads it back for any cell.
            _cellsMarkers.AddOrAddToList(Cursor.Cell, marker);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasMarker(CellBuildMarkers marker, StatsTableCell cell = null)
        {
            // Defaults to the cursor's cell when no cell is given. A cell that was never marked
            // yields false.
            cell = cell ?? Cursor.Cell;
            return _cellsMarkers.ContainsKey(cell) && _cellsMarkers[cell].Contains(marker);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder ForeachFilterCellInRow(Func<PopupStatBuilder, PopupStatBuilder> action)
        {
            // For each cell in the current row that holds a filter, the loop moves there, makes
            // that cell's stat the base, and runs the action. The builder the action returns is
            // ignored.
            return SelectFilterCellsInRow().ForEachSelectedCell(x =>
            {
                action.Invoke(x.RetreiveBaseStat());
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SelectFilterCellsInRow()
        {
            // Moves the cursor to the row start first, so the selection covers the whole row,
            // whichever column the cursor was on.
            return MoveToRowStart().SelectFilterCellsUntilRowEnd();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SelectFilterCellsUntilRowEnd()
        {
            SelectCellsUntilRowEnd();
            // Narrows the row range to cells holding a valid filter, a test evaluated lazily when
            // the selection is enumerated.
            SelectedCells = SelectedCells.Where(x => x.ContainsValidFilter);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder SelectCellsWithFilters(int dx, int dy)
        {
            SelectedCells = Cursor.GetCellsRange(dx, dy).Where(x => x.ContainsValidFilter);
            return this;
        }

        /// <summary>
        /// Where over SelectedCells
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder Where(Func<StatsTableCell, bool> func)
        {
            // Narrows only the primary selection. It throws if nothing has been selected yet.
            if (SelectedCells == null) throw new InvalidOperationException("SelectedCells is not defined");
            SelectedCells = SelectedCells.Where(func);
            return this;
        }
        #endregion

        #region Loops

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder ForEachSecondarySelectedCell(Action<PopupStatBuilder> action)
        {
            if (SelectedCellsSecondary == null) throw new InvalidOperationException(string.Format("{0} is not defined", "SelectedCells1"));

            foreach (var item in SelectedCellsSecondary)
            {
                // Moves the cursor onto each selected cell before the action, so the action's
                // cursor-relative calls work on that cell.
                Cursor.To(item);
                action.Invoke(this);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder ForEachSelectedCell(Action<PopupStatBuilder> action)
        {
            if (SelectedCells == null) throw new InvalidOperationException(string.Format("{0} is not defined", "SelectedCells"));

            // The cursor stays on the last visited cell afterwards. The selection is usually a
            // lazy LINQ query, so if the action writes into cells not yet reached, it can change
            // which cells the query still yields.
            foreach (var item in SelectedCells)
            {
                Cursor.To(item);
                action.Invoke(this);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder ForEachSelectedCell2(Action<PopupStatBuilder> action)
        {
            if (SelectedCells2 == null) throw new InvalidOperationException(string.Format("{0} is not defined", "SelectedCells2"));

            foreach (var item in SelectedCells2)
            {
                // Walks the second selection the same way, leaving the cursor on its last cell.
                Cursor.To(item);
                action.Invoke(this);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder Do(int times, Action<PopupStatBuilder> action)
        {
            // A times value of zero or less runs the action no times.
            for (int i = 0; i < times; i++)
            {
                action.Invoke(this);
            }
            return this;
        }
        #endregion

        #region Internal logic

        void AssertCellForInsert(StatsTableCell cell, MultiEntity entity)
        {
            // When the flag is set, any cell accepts a stat. Otherwise the two checks below apply.
            if (AllowSetStatIntoAnyCell) return;

            // A cell that is not textual is rejected, whatever its content.
            if (!cell.IsTextual)
            {
                throw new InvalidOperationException(String.Format("Cell ({0}) [{1}] [{2}] should be \"99\" to insert {3}", cell, Cursor.Table.GetColumnName(cell),
                    Cursor.Table.GetRowName(cell), entity.Name));
            }

            // Null text content also fails, because ?.Text then gives null, which is not "99".
            if (cell.TextContent?.Text != "99")
            {
                throw new InvalidOperationException(
                    String.Format("Cell ({0}) [{1}] [{2}] should be \"99\" to insert {3}", cell, Cursor.Table.GetColumnName(cell),
                        Cursor.Table.GetRowName(cell), entity.Name));
            }
        }
        #endregion

        #region Display options

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder DisplayOptions(Func<DisplayOptionsBuilder, DisplayOptionsBuilder> action)
        {
            // Builds from a fresh builder, so the cell's previous options are replaced entirely
            // instead of edited.
            return DisplayOptions(action(new DisplayOptionsBuilder()).Build());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder DisplayOptions(DisplayOptions options)
        {
            Cursor.Cell.DisplayOptions = options;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder ChangeDisplayOptions(Func<DisplayOptionsBuilder, DisplayOptionsBuilder> action)
        {
            // Starts from the cell's existing options, or from a new DisplayOptions when it has
            // none, so settings the action does not change are kept.
            Cursor.Cell.DisplayOptions = action(new DisplayOptionsBuilder(Cursor.Cell.DisplayOptions ?? new DisplayOptions())).Build();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder TableDisplayOptions(Func<DisplayOptionsBuilder, DisplayOptionsBuilder> action)
        {
            // Builds options from a fresh builder and passes them to the overload that takes a
            // built DisplayOptions.
            return TableDisplayOptions(action(new DisplayOptionsBuilder()).Build());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder HideFirstColumnRow()
        {
            // Hides the first column and then the first row, using the two properties below.
            return HideFirstColumn.HideFirstRow;
        }

        public PopupStatBuilder HideFirstColumn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return HideCells(0, 0, 0, Cursor.Table.RowCount); }
        }

        public PopupStatBuilder HideFirstRow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return HideCells(0, 0, Cursor.Table.ColumnCount, 0); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder HideCells(int x, int y, int dx, int dy)
        {
            // Gives each cell a new options object with only IsIgnored set, which drops any other
            // display settings those cells had.
            Cursor.Table.GetCellsRange(x, y, dx, dy).ForEach(opt => opt.DisplayOptions = new DisplayOptions
            {
                IsIgnored = true
            });

            return this;
        }
        #endregion
    }
}
