/*
 * A cell view model holding grid position, label, selection and border thickness. Only IsSelected
 * and BorderThickness raise PropertyChanged, so the view does not see later changes to Column, Row
 * or Abbreviation.
 */
using Common;
using System.Windows;
using ZenreVex.Common;

namespace ZenreVex.FilterEditor {

  public partial class PreflopRangeCellViewModel : ObservableObject, ISelectable {
    private int column;

    public int Column {
      get => column;
      set => column = value;
    }

    private int row;

    public int Row {
      get => row;
      set => row = value;
    }

    private string abbreviation;

    public string Abbreviation {
      get => abbreviation;
      set => abbreviation = value;
    }

    private bool isSelected;

    public bool IsSelected {
      get => isSelected;
      set {
        isSelected = value;
        RaisePropertyChanged("IsSelected");
      }
    }

    /// <summary>
    /// Unlike the IsSelected setter, which raises PropertyChanged on every assignment, this skips
    /// the notification when the value is unchanged.
    /// </summary>
    public void SetIsSelected(bool value) {
      if (IsSelected != value) {
        IsSelected = value;
      }
    }

    private Thickness borderThickness;

    public Thickness BorderThickness {
      get => borderThickness;
      set {
        borderThickness = value;
        RaisePropertyChanged("BorderThickness");
      }
    }
  }
}
