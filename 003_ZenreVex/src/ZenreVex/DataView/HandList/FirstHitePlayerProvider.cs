/*
 * Picks a hand's focused player as the first nickname the players provider returns, and sets that
 * player's room to the hand's room. When no nickname is found, it returns an empty NicknameRoom
 * with neither field set.
 */
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView.HandList
{
    public partial class FirstHitePlayerProvider : IFocusedPlayerProvider
    {
        private readonly IPlayersProvider _playersProvider;


        public NicknameRoom GetFocusedPlayer(Hand hand)
        {
            string foundNickname = _playersProvider.GetFirstPlayerNickname(hand);
            NicknameRoom foundPlayer;
            if (foundNickname != null)
            {
                foundPlayer = new NicknameRoom();
                foundPlayer.Nickname = foundNickname;
            }
            else
            {
                // The early return skips the room assignment below, so callers get a blank object
                // instead of null.
                foundPlayer = new NicknameRoom();
                return foundPlayer;
            }

            foundPlayer.Room = hand.Room;
            return foundPlayer;
        }
    }
}
