using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.Config {
  public partial class ConfigHeronames {
    /// <summary>No hero known in any room until a hand names one.</summary>
    public ConfigHeronames() {
      Heronames = new Dictionary<Rooms, string>();
    }
  }
}
