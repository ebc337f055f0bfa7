using ZenreVex.DataView;

namespace ZenreVex.FilterEditor {

  public partial class PreflopRangeCellViewModel {
    /// <summary>A cell of the preflop range: its place in the 13x13 grid, its hand (AKs, 77, T9o) and whether it is in the range.</summary>
    public PreflopRangeCellViewModel(int column, int row, bool isSelected) {
      Column = column;
      Row = row;
      Abbreviation = PreflopDiagramHelper.ToPreflopCellAbbr(row, column);
      IsSelected = isSelected;
    }
  }
}
