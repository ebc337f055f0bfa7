using System;

namespace ZenreVex.Poker
{
    /// <summary>
    /// Key of a player's data in one game type (badges cache)
    /// </summary>
    public struct PlayerGameTypeId : IEquatable<PlayerGameTypeId>
    {
        public NicknameRoom Player { get; }

        public int GameTypeId { get; }

        public PlayerGameTypeId(NicknameRoom player, int gameTypeId)
        {
            Player = player;
            GameTypeId = gameTypeId;
        }

        public bool Equals(PlayerGameTypeId other) => GameTypeId == other.GameTypeId && Player.Equals(other.Player);

        public override bool Equals(object obj) => obj is PlayerGameTypeId other && Equals(other);

        public override int GetHashCode() => Player.GetHashCode() * 31 + GameTypeId;
    }
}
