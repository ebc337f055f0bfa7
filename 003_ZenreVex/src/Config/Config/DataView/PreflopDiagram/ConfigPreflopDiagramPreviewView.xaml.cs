/*
 * Draws a read-only 13x13 preflop diagram preview from two grids of per-cell hand counts, and
 * redraws it whenever something it listens to changes. When the data context is set, it draws once
 * and then subscribes to the view model, to each call and raise color range (its properties, its
 * range and its color picker) and to both range collections. Every one of these events leads to
 * Redraw, which clears all children and rebuilds them. Size and brushes come from the diagram size
 * applied in OnInitialized.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.Poker;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Config {
  public partial class ConfigPreflopDiagramPreviewView : SimpleGrid {
    private PreflopDiagramSize _diagramSize;

    private ConfigPreflopDiagramViewModel GetViewModel() {
      return DataContext.Cast<ConfigPreflopDiagramViewModel>();
    }

    /// <summary>
    /// Static, so every instance of the view shares one brush cache. The static constructor creates
    /// it.
    /// </summary>
    public static BrushCache PreflopDiagramBrushCache;
    private List<PreflopDiagramCellRenderData> Cells;
    public static readonly DependencyProperty IsDoubleDiagramProperty = DependencyProperty.Register("IsDoubleDiagram", typeof(bool), typeof(ConfigPreflopDiagramPreviewView), new PropertyMetadata(true));

    public bool IsDoubleDiagram {
      get {
        return (bool)GetValue(IsDoubleDiagramProperty);
      }
      set {
        SetValue(IsDoubleDiagramProperty, value);
      }
    }

    public static readonly DependencyProperty IsRaiseDiagramProperty = DependencyProperty.Register("IsRaiseDiagram", typeof(bool), typeof(ConfigPreflopDiagramPreviewView), new PropertyMetadata(true));

    public bool IsRaiseDiagram {
      get {
        return (bool)GetValue(IsRaiseDiagramProperty);
      }
      set {
        SetValue(IsRaiseDiagramProperty, value);
      }
    }
    /// <summary>
    /// Indexed [row][column], each holding a hand count. A cell with a count of zero or less is
    /// skipped.
    /// </summary>
    private int[][] _primaryRanges;
    private int[][] _secondaryRanges;

    static ConfigPreflopDiagramPreviewView() {
      PreflopDiagramBrushCache = new BrushCache();
    }

    protected override void OnInitialized(EventArgs e) {
      base.OnInitialized(e);

      // The data context is assigned later, so subscriptions and the first draw wait for that
      // event.
      DataContextChanged += OnDataContextChanged;

      Width = _diagramSize.Edge;

      Height = _diagramSize.Edge;
      Background = PreflopDiagramBrushProvider.GetBackgroundBrush(_diagramSize.Id);
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
      Redraw();

      GetViewModel().PropertyChanged += OnViewModelPropertyChanged;

      // Union removes duplicates, so a color range found in both collections is subscribed only
      // once.
      GetViewModel().CallColorRanges.Items.Union(GetViewModel().RaiseColorRanges.Items).ForEach(SubscribeColorRange);

      GetViewModel().CallColorRanges.Items.CollectionChanged += OnCallColorRangesChanged;
      GetViewModel().RaiseColorRanges.Items.CollectionChanged += OnRaiseColorRangesChanged;
    }

    private void SubscribeColorRange(ColorRangeViewModel colorRange) {
      colorRange.PropertyChanged += OnColorRangePropertyChanged;

      colorRange.Range.PropertyChanged += OnRangePropertyChanged;

      colorRange.ColorPicker.SelectedColorChanged += OnSelectedColorChanged;
    }

    private void Redraw() {
      ConfigPreflopDiagram model = GetViewModel().GetModel();
      Children.Clear();
      Cells.Clear();

      // First pass: averages the weighted hand count over the non-empty cells of each grid. For
      // example, 3 hands in a cell whose weight is 6 adds 0.5 to the sum. If a grid has no
      // positive cells, the division below is 0/0 and gives NaN.
      double secondaryWeightSum = 0;
      double primaryWeightSum = 0;
      int secondaryCellCount = 0, primaryCellCount = 0;
      for (int i = 0; i < 13; i++) {
        for (int j = 0; j < 13; j++) {
          int handsCount = _primaryRanges[i][j];

          if (handsCount <= 0) {
            continue;
          }

          // The weight is looked up at 13 * j + i, while the cell id in the second pass uses i *
          // 13 + j.
          primaryWeightSum += handsCount / (double)PreflopDiagramHelper.GetCellWeight(13 * j + i);
          primaryCellCount++;
        }

        for (int j = 0; j < 13; j++) {
          int handsCount = _secondaryRanges[i][j];

          if (handsCount <= 0) {
            continue;
          }

          secondaryWeightSum += handsCount / (double)PreflopDiagramHelper.GetCellWeight(13 * j + i);
          secondaryCellCount++;
        }
      }

      var secondaryAverageWeight = secondaryWeightSum / secondaryCellCount;
      var primaryAverageWeight = primaryWeightSum / primaryCellCount;

      for (int i = 0; i < 13; i++) {
        for (int j = 0; j < 13; j++) {
          int primaryHandsCount = _primaryRanges[i][j];
          int secondaryHandsCount = _secondaryRanges[i][j];
          // Each hand list holds only the indexes 0 to count - 1. For example, a count of 3 gives
          // [0, 1, 2].
          List<int> primaryHands = new List<int>();
          List<int> secondaryHands = new List<int>();

          for (int k = 0; k < primaryHandsCount; k++) {
            primaryHands.Add(k);
          }

          for (int k = 0; k < secondaryHandsCount; k++) {
            secondaryHands.Add(k);
          }

          if (primaryHandsCount > 0 || secondaryHandsCount > 0) {
            // The cell id is row * 13 + column. For example, i = 2 and j = 5 give 31. The largest
            // id is 168, which fits in a byte.
            Cells.Add(new PreflopDiagramCellRenderData((byte)((i * 13) + j), primaryHands, secondaryHands, secondaryAverageWeight, primaryAverageWeight, IsRaiseDiagram, default(NicknameRoom), IsDoubleDiagram, _diagramSize, model));
          }
        }
      }

      Children.Add(new PreflopDiagramDataRendered(Cells, _diagramSize.Edge / 13d, PreflopDiagramBrushCache, _diagramSize));
      // Added last, so this rectangle is drawn over the cells. It is not hit-test visible, so
      // mouse input still reaches the rendered layer below it.
      Children.Add(new Rectangle() {
        Fill = PreflopDiagramBrushProvider.GetForegroundBrush(_diagramSize.Id),
        IsHitTestVisible = false,
      });
    }

    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
      Redraw();
    }

    private void OnCallColorRangesChanged(object sender, NotifyCollectionChangedEventArgs e) {
      Redraw();

      // NewItems is null when the change adds nothing, such as a removal. In that case the redraw
      // is all that is needed.
      if (e.NewItems == null) {
        return;
      }

      foreach (object item in e.NewItems) {
        SubscribeColorRange(item.Cast<ColorRangeViewModel>());
      }
    }

    private void OnRaiseColorRangesChanged(object sender, NotifyCollectionChangedEventArgs e) {
      Redraw();

      if (e.NewItems == null) {
        return;
      }

      foreach (object item in e.NewItems) {
        SubscribeColorRange(item.Cast<ColorRangeViewModel>());
      }
    }

    private void OnColorRangePropertyChanged(object sender, PropertyChangedEventArgs e) {
      Redraw();
    }

    private void OnRangePropertyChanged(object sender, PropertyChangedEventArgs e) {
      Redraw();
    }

    private void OnSelectedColorChanged(string color) {
      Redraw();
    }
  }
}
