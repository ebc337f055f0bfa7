/*
 * A cursor over a StatsTable that holds a current cell and moves by absolute coordinates, relative
 * steps, matching cell text or row and column labels. X and Y are read from Cell, and writing
 * either one looks up the cell at the new coordinate, so Down, Up, Right and Left all go through
 * those setters. Coordinate moves and searches that find no cell throw InvalidOperationException.
 * Table must be assigned before any move other than To(cell). The Retrieve methods read the filter
 * or expression stat id held by the current cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Model.Helpers;

namespace ZenreVex.Packages
{
  public class StatsTableCursor
  {

    public StatsTable Table;

    /// <summary>
    /// Current position; while null, X and Y both read as 0.
    /// </summary>
    public StatsTableCell Cell;


    public int X
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get{ return Cell?.Column ?? 0; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // The new cell is stored before the null check, so if the exception is caught, Cell is
        // null and the cursor reads as 0, 0.
        Cell = Table.GetCell(value, Y);
        if (Cell == null)
        {
          throw new InvalidOperationException("Can't set cursor to an empty cell " + value + "; " + Y);
        }
      }
    }
    
    public int Y
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get{ return Cell?.Row ?? 0; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        Cell = Table.GetCell(X, value);
        if (Cell == null)
        {
          throw new InvalidOperationException("Can't set cursor to a non existing cell " + X + "; " + value);
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor To(StatsTableCell cell)
    {
      if(cell == null) 
        throw new ArgumentNullException(nameof(cell)); 
      
      Cell = cell;
      return this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor To(int x, int y)
    {
      Cell = Table.GetCell(x, y);
      if (Cell == null)
      {
        throw new InvalidOperationException("Can't set cursor to a non existing cell " + x + "; " + y);
      }
      return this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor To(string cellText, bool ignoreCase = true)
    {
      // When several cells match, the first one in TextCellsSorted order wins.
      Cell = Table.TextCellsSorted.FirstOrDefault(x => CompareCellText(cellText, x.TextContent.Text, ignoreCase));
      if (Cell == null)
      {
        throw new InvalidOperationException("Can't set cursor to a non existing cell. cellText=" + cellText);
      }

      return this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool CompareCellText(string text1, string text2, bool ignoreCase = true)
    {
      if (text1 == null && text2 == null)
      {
        return true;
      }

      if (text1 == null || text2 == null)
      {
        return false;
      }

      if (ignoreCase)
      {
        return text1.Replace("\n", " ").Trim().ToLower() == text2.Replace("\n", " ").Trim().ToLower();
      }

      return text1.Replace("\n", " ").Trim() == text2.Replace("\n", " ").Trim();
    }

    //Navigation
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor Down(int dy = 1)
    {
      // Goes through the Y setter, so stepping onto a missing cell throws; a negative dy moves the
      // other way.
      Y += dy;
      return this;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor Up(int dy = 1)
    {
      Y -= dy;
      return this;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor Right(int dx = 1)
    {
      X += dx;
      return this;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor Left(int dx = 1)
    {
      X -= dx;
      return this;
    }

    //Search
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor RightTo99()
    {
      // Scans the current row from column X + 1 with span ColumnCount - X - 2; with 10 columns and
      // X = 3 this passes start 4 and span 5. Only textual cells whose trimmed text is exactly
      // "99" match.
      StatsTableCell nineCell = Table.GetCellsRange(X + 1, Y, Table.ColumnCount - X - 2, 0).FirstOrDefault(x => x.IsTextual && x.TextContent.Text?.Trim() == "99");

      if (nineCell == null)
      {
        throw new InvalidOperationException("99 cell not found to the right from " + X + ", " + Y + " (" + Cell + ")");
      }

      To(nineCell);
      return this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor DownTo99()
    {
      // Same search down the current column, from row Y + 1 with span RowCount - Y - 2.
      StatsTableCell foundCell = Table.GetCellsRange(X, Y + 1, 0, Table.RowCount - Y - 2)
        .FirstOrDefault(x => x.IsTextual && x.TextContent.Text?.Trim() == "99");

      if (foundCell == null)
      {
        throw new InvalidOperationException("99 cell not found to the down to " + X + ", " + Y + " (" + Cell + ")");
      }

      To(foundCell);
      return this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<StatsTableCell> GetCellsRange(int dx, int dy)
    {
      // The range starts at the cursor itself and is sorted with StatsTableCellComparer, so
      // callers do not rely on Table's own ordering.
      return Table.GetCellsRange(X, Y, dx, dy).OrderBy(x => x, new StatsTableCellComparer());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<StatsTableCell> GetLeftCells()
    {
      // Cells from column 0 across X columns of the current row, nearest column first.
      return Table.GetCellsRange(0, Y, X, 0).OrderByDescending(x => x.Column);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCell GetCell(int dx, int dy)
    {
      // Unlike the moves, this does not throw, so callers get whatever Table.GetCell returns for
      // an empty offset.
      return Table.GetCell(X + dx, Y + dy);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor ToColumnStart()
    {
      To(X, 0);
      return this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor ToRowStart()
    {
      To(0, Y);
      return this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor ToLocalColumnStart()
    {
      // Walks upward from the row above the cursor and stops at the first textual cell in the same
      // column.
      StatsTableCell cell = null;
      int searchIndex = Y - 1;

      while (searchIndex >= 0)
      {
        cell = Table.GetCell(X, searchIndex);
        if (cell != null && cell.IsTextual)
        {
          To(cell);
          return this;
        }

        --searchIndex;
      }

      // If nothing textual is found, cell holds the row 0 lookup from the last pass, or is null
      // when Y is 0. In both cases an empty row 0 reaches To(null) and throws
      // ArgumentNullException.
      To(cell ?? Table.GetCell(X, 0));
      return this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor ToRowUp(string rowName)
    {
      StatsTableCell cell;
      // A row matches when any cell from column 0 across X columns carries rowName. The cursor
      // then lands in its own column on that row, and rows where that column is empty are skipped
      // even if their label matches.
      int searchIndex = Y - 1;
      while (searchIndex >= 0)
      {
        cell = Table.GetCell(X, searchIndex);
        if (cell == null)
        {
          --searchIndex;
          continue;
        }

        if (Table.GetCellsRange(0, searchIndex, X, 0).Any(x => CompareCellText(rowName, x.TextContent?.Text)))
        {
          To(cell);
          return this;
        }

        --searchIndex;
      }

      throw new InvalidOperationException("Can't find row with title " + rowName + " upper then " + Y);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor ToRowDown(string rowName)
    {
      StatsTableCell cell;
      int searchIndex = Y + 1;
      while (searchIndex < Table.RowCount)
      {
        cell = Table.GetCell(X, searchIndex);
        if (cell == null)
        {
          ++searchIndex;
          continue;
        }

        if (Table.GetCellsRange(0, searchIndex, X, 0).OrderBy(x => x, new StatsTableCellComparer())
          .Any(x => CompareCellText(rowName, x.TextContent?.Text)))
        {
          To(cell);
          return this;
        }

        ++searchIndex;
      }

      throw new InvalidOperationException("Can't find row with title " + rowName + " down to " + Y);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsTableCursor ToColumnRight(string columnName)
    {
      StatsTableCell cell;
      // Column counterpart of ToRowDown: a column matches when a cell from row 0 down through Y
      // rows carries columnName.
      int searchIndex = X + 1;
      while (searchIndex < Table.ColumnCount)
      {
        cell = Table.GetCell(searchIndex, Y);
        if (cell == null)
        {
          ++searchIndex;
          continue;
        }

        if (Table.GetCellsRange(searchIndex, 0, 0, Y).OrderBy(x => x, new StatsTableCellComparer())
            .Any(x => CompareCellText(columnName, x.TextContent?.Text)))
        {
          To(cell);
          return this;
        }

        ++searchIndex;
      }

      throw new InvalidOperationException("Can't find row with title " + columnName + " righter then " + Cell);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Filter RetrieveStatOrThrow()
    {
      int? filterId = null;
      // Covers both a missing cell and a cell without a filter id. The message adds Table's column
      // and row names for the cell.
      if (Cell?.ContentFilterId == null)
      {
        throw new InvalidOperationException($"No filter in cell ({Cell}) [{Table.GetColumnName(Cell)}] [{Table.GetRowName(Cell)}]");
      }

      filterId = Cell.ContentFilterId;

      // The id is resolved through the GetFilter extension on int.
      return filterId.Value.GetFilter();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ExpressionStat RetrieveExpressionStatOrThrow()
    {
      int? filterId = null;
      if (Cell?.ContentExpressionStatId == null)
      {
        throw new InvalidOperationException($"No expression stat in cell ({Cell}) [{Table.GetColumnName(Cell)}] [{Table.GetRowName(Cell)}]");
      }

      filterId = Cell.ContentExpressionStatId;

      // Resolved through GetEntityOrThrow<ExpressionStat>, which is expected to throw rather than
      // return nothing.
      return filterId.Value.GetEntityOrThrow<ExpressionStat>();
    }
  }
}
