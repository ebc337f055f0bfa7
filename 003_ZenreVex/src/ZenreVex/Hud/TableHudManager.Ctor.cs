using System.Globalization;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
  public partial class TableHudManager
  {
    /// <summary>
    /// The HUD of one table window (or of a replayer); it logs into its own session.
    /// </summary>
    public TableHudManager(nint tableHwnd, Rooms room, bool isReplayer)
    {
      TableHwnd = tableHwnd;
      Room = room;
      IsReplayer = isReplayer;
      Log = LogSessions.GetSession((isReplayer ? "Replayer " : "Table ") + tableHwnd.ToString(CultureInfo.InvariantCulture));
      _regHelper = Workflow.Get<IRegHelper>();
      _dynamicHandsFlow = new TableDynamicHandsFlow();
    }
  }
}
