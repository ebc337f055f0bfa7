using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public partial class PlayerInHand
    {
        /// <summary>
        /// A player with no tournament result (Hand.Process reads a tournament player's rebuy when the stack is lost;
        /// FromParsedData sets the hand history's).
        /// </summary>
        public PlayerInHand()
        {
            TournamentInfo = new PlayerHandTournamentInfo();
        }

        public PlayerInHand(string nickname) : this()
        {
            Nickname = nickname;
        }
    }
}
