using System.Collections.Generic;

namespace ZenreVex.Poker
{
    public partial struct NicknameRoom
    {
        /// <summary>The players this stands for: this one player (as an alias gives its players).</summary>
        public IEnumerable<NicknameRoom> GetPlayers()
        {
            return new[] { this };
        }
    }
}
