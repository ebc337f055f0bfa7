/*
 * Code-behind for a dark-themed window that loads its XAML layout and passes the dragged grid
 * splitter, AddButton and WindowType to Utils.UpdateGridLayout during and after each drag.
 */
using ZenreVex.Common;
using ZenreVex.DataModel;
using ObteTia;
using ProtoBuf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZenreVex.RangeResearch
{
  /// <summary>
  /// Interaction logic for RangeResearchWindowDark.xaml
  /// </summary>
  public partial class RangeResearchWindowDark : MaterialWindow
  {
    public RangeResearchWindowDark()
    {
      InitializeComponent();
    }

    private void OnGridSplitterDragged(object sender, DragDeltaEventArgs e)
    {
      Utils.UpdateGridLayout(sender as GridSplitter, AddButton, WindowType);
    }

    private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
    {
      // This is the same call as during dragging, but with an extra true argument that is passed
      // only once the drag has finished.
      Utils.UpdateGridLayout(sender as GridSplitter, AddButton, WindowType, true);
    }
  }
}
