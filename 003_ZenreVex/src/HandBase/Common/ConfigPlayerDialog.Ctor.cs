using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.Common
{
    public partial class ConfigPlayerDialog
    {
        /// <summary>
        /// No player or alias selected yet. Protobuf fills the lists it finds here, so settings saved with none load
        /// with empty lists, which OnPlayerSelected/OnAliasSelected and the player dialog read and write.
        /// </summary>
        public ConfigPlayerDialog()
        {
            LastSelectedPlayers = new List<NicknameRoom>();
            LastSelectedAliasIds = new List<int>();
        }
    }
}
