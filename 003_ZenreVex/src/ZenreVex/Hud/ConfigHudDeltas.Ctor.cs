using System.Collections.Generic;

namespace ZenreVex.Hud
{
    public partial class ConfigHudDeltas
    {
        /// <summary>No HUD element moved by the user yet; loading a saved file replaces this instance.</summary>
        public ConfigHudDeltas()
        {
            HudUserDeltas = new List<HudUserDelta>();
        }
    }
}
