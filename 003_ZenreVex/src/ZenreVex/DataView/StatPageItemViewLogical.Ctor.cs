using Common;
using ZenreVex.Hud;
using ZenreVex.Hud.Entities;
using ZenreVex.Model;
using System.Windows;

namespace ZenreVex.DataView {
  public partial class StatPageItemViewLogical {
    /// <summary>
    /// An item of a stat page (a stats table, notes, a preflop diagram, hands or inner tabs) in a border; in a popup it is
    /// placed at its bounds on the page, in a HUD at the seat (the HUD sets its margin) and follows moves of its twins.
    /// </summary>
    public StatPageItemViewLogical(StatPageItem statPageItem, StatisticsViewData data, StatisticsViewContext context, HudDeltaParams hudDeltaParams) {
      StatPageItem = statPageItem;
      Data = data;
      _context = context;
      HudDeltaParams = hudDeltaParams;
      Player = data.Player;

      if (statPageItem.Border != null && !statPageItem.Border.IsDefault()) {
        BorderThickness = statPageItem.Border.BorderThickness;
        BorderBrush = statPageItem.Border.Brush;
      }

      if (!context.IsHud && !double.IsNaN(statPageItem.Bounds.Left) && !double.IsInfinity(statPageItem.Bounds.Left))
        Margin = new Thickness(statPageItem.Bounds.Left, statPageItem.Bounds.Top, 0, 0);

      var content = CreateContentLogical(statPageItem, data, context);
      if (content != null)
        AddLogicalChild(content);

      if (context.IsHud)
        Workflow.EventAggregator.GetEvent<StatPageItemMovedInHud>().Subscribe(OnStatPageItemMovedInHud);
    }

    private static FrameworkElementLogical CreateContentLogical(StatPageItem statPageItem, StatisticsViewData data, StatisticsViewContext context) {
      switch (statPageItem.Content) {
        case StatsTable statsTable:
          return new StatsTableViewLogical(statsTable, data, context);
        case NotesContainer notesContainer:
          return new NotesContainerViewLogical(notesContainer, data, context,
            double.IsNaN(statPageItem.Bounds.Width) || statPageItem.Bounds.IsEmpty ? double.NaN : statPageItem.Bounds.Width);
        case PreflopDiagramOptions diagramOptions:
          return new PreflopDiagramViewLogical(diagramOptions, data, context, false, 0, null, null);
        case Popup popup:
          return new PopupViewLogical(popup, data, context);
        case HandsContainer handsContainer:
          return new HandsContainerViewLogical(handsContainer, data, context, new Size(
            double.IsNaN(statPageItem.Bounds.Width) || statPageItem.Bounds.IsEmpty ? double.PositiveInfinity : statPageItem.Bounds.Width,
            double.IsNaN(statPageItem.Bounds.Height) || statPageItem.Bounds.IsEmpty ? double.PositiveInfinity : statPageItem.Bounds.Height));
        default:
          return null;
      }
    }
  }
}
