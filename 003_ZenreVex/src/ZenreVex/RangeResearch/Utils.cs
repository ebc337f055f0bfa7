using System;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;

namespace ZenreVex.RangeResearch
{
  /// <summary>Layout helpers of the range research windows.</summary>
  public static class Utils
  {
    /// <summary>
    /// Keeps the add button as wide as the reports' column left of the splitter while the splitter is dragged;
    /// when the drag is completed, logs the column's new width as the user's action in that window.
    /// </summary>
    public static void UpdateGridLayout(GridSplitter splitter, FrameworkElement addButton, WindowType windowType, bool isDragCompleted = false)
    {
      var grid = splitter?.Parent as Grid;
      int column = splitter != null ? Grid.GetColumn(splitter) - 1 : -1;
      if (grid == null || addButton == null || column < 0 || column >= grid.ColumnDefinitions.Count)
        return;

      double width = grid.ColumnDefinitions[column].ActualWidth;
      addButton.Width = Math.Max(0, width - addButton.Margin.Left - addButton.Margin.Right);

      if (isDragCompleted)
        LogSessions.UserActions.LogMessage($"Range research ({windowType}): reports' column width = {Math.Round(width)}");
    }
  }
}
