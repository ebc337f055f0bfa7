/*
 * Identifies a poker player by nickname and room and carries their base stats.
 */
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    public partial class Player
    {
        public Rooms Room;
        public string Nickname;
        public BaseStats BaseStats;

        public NicknameRoom NicknameRoom => Nickname.ToNicknameRoom(Room);

        /// <summary>
        /// Hashes through a NicknameRoom built from the same pair, so players sharing a nickname
        /// and room get equal hashes; BaseStats plays no part.
        /// </summary>
        public override int GetHashCode()
        {
            var nickRoom = new NicknameRoom();
            nickRoom.Nickname = Nickname;
            nickRoom.Room = Room;
            return nickRoom.GetHashCode();
        }
    }
}
