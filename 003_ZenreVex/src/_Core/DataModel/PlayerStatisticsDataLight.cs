/*
 * Carries a nickname, room and hand count; the nickname doubles as its characteristic string.
 */
using ZenreVex.Poker;
using ProtoBuf;
using ZenreVex.DataView;
using ZenreVex.Common;

namespace ZenreVex.DataModel
{
    public class PlayerStatisticsDataLight : IGetCharacterticString
    {
        public string Nickname { get; set; }
        public Rooms Room { get; set; }
        public int Hands { get; set; }

        /// <summary>
        /// Ignores the argument and returns Nickname as is.
        /// </summary>
        public string GetCharString(object obj)
        {
            return Nickname;
        }
    }
}
