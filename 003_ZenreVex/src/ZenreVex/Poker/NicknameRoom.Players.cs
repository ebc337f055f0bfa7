using System.Collections.Generic;
using ZenreVex.Common;

namespace ZenreVex.Poker
{
    public partial struct NicknameRoom : IPlayersProvider
    {
        /// <summary>The players this stands for: this one player (as an alias gives its players).</summary>
        public IEnumerable<NicknameRoom> GetPlayers()
        {
            return new[] { this };
        }

        /// <summary>"Nickname,ABBR", as the player is shown where it is chosen (player dialogs).</summary>
        public override string ToString() => ToStr();
    }
}
