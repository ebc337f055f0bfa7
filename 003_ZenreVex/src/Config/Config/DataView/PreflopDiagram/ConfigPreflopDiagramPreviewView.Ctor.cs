using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.DataView;

namespace ZenreVex.Config {
  public partial class ConfigPreflopDiagramPreviewView {
    /// <summary>
    /// The preflop diagram page's preview: a sample of hands drawn with the page's color ranges,
    /// the strongest hands (top left) raised most, the next ones called.
    /// </summary>
    public ConfigPreflopDiagramPreviewView() {
      _diagramSize = PreflopDiagramAllowedSizes.GetPreflopDiagramSize(6);
      Cells = new List<PreflopDiagramCellRenderData>();
      _primaryRanges = Enumerable.Range(0, 13).Select(i => Enumerable.Range(0, 13).Select(j => Math.Max(0, 8 - i - j)).ToArray()).ToArray();
      _secondaryRanges = Enumerable.Range(0, 13).Select(i => Enumerable.Range(0, 13).Select(j => Math.Max(0, Math.Min(6, 14 - i - j))).ToArray()).ToArray();
    }
  }
}
