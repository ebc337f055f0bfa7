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
    private int[][] _primaryRanges;
    private int[][] _secondaryRanges;

    static ConfigPreflopDiagramPreviewView() {
      PreflopDiagramBrushCache = new BrushCache();
    }

    protected override void OnInitialized(EventArgs e) {
      base.OnInitialized(e);

      DataContextChanged += OnDataContextChanged;

      Width = _diagramSize.Edge;

      Height = _diagramSize.Edge;
      Background = PreflopDiagramBrushProvider.GetBackgroundBrush(_diagramSize.Id);
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
      Redraw();

      GetViewModel().PropertyChanged += OnViewModelPropertyChanged;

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

      double num6 = 0;
      double num7 = 0;
      int num8 = 0, num9 = 0;
      for (int i = 0; i < 13; i++) {
        for (int j = 0; j < 13; j++) {
          int num10 = _primaryRanges[i][j];

          if (num10 <= 0) {
            continue;
          }

          num7 += num10 / (double)PreflopDiagramHelper.GetCellWeight(13 * j + i);
          num9++;
        }

        for (int j = 0; j < 13; j++) {
          int num10 = _secondaryRanges[i][j];

          if (num10 <= 0) {
            continue;
          }

          num6 += num10 / (double)PreflopDiagramHelper.GetCellWeight(13 * j + i);
          num8++;
        }
      }

      var num11 = num6 / num8;
      var num12 = num7 / num9;

      for (int i = 0; i < 13; i++) {
        for (int j = 0; j < 13; j++) {
          int num13 = _primaryRanges[i][j];
          int num14 = _secondaryRanges[i][j];
          List<int> num15 = new List<int>();
          List<int> num16 = new List<int>();

          for (int num17 = 0; num17 < num13; num17++) {
            num15.Add(num17);
          }

          for (int num18 = 0; num18 < num14; num18++) {
            num16.Add(num18);
          }

          if (num13 > 0 || num14 > 0) {
            Cells.Add(new PreflopDiagramCellRenderData((byte)((i * 13) + j), num15, num16, num11, num12, IsRaiseDiagram, default(NicknameRoom), IsDoubleDiagram, _diagramSize, model));
          }
        }
      }

      Children.Add(new PreflopDiagramDataRendered(Cells, _diagramSize.Edge / 13d, PreflopDiagramBrushCache, _diagramSize));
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
