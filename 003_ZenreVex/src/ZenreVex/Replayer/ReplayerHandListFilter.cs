using System.Linq;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
    /// <summary>
    /// Represents a filter to select specific hands
    /// </summary>
    public class ReplayerHandListFilter
    {
        /// <summary>
        /// Determines whether filter is on
        /// </summary>
        public bool FilterByTable;
        public bool FilterByPlayerVpip;
        public bool FIlterByPlayerShowdowns;

        public Hand TableFilterHand;
        public NicknameRoom Player;

        /// <summary>
        /// Whether hand hits the filter
        /// </summary>
        public bool Hits(Hand hand)
        {
            // TableFilterHand must be set whenever FilterByTable is on.
            if (FilterByTable && hand.TableName != TableFilterHand.TableName)
                return false;

            // Player must be set whenever either player filter is on; a nickname counts only
            // within the same room.
            if (FilterByPlayerVpip && (hand.Room != Player.Room || !hand.Players.Any(player => player.Nickname == Player.Nickname && player.DidVpip)))
                return false;

            // The earlier checks have all passed here, so without the showdown filter the hand
            // hits.
            if (!FIlterByPlayerShowdowns)
                return true;

            if (hand.Room != Player.Room)
                return false;

            return hand.Players.Any(player => player.Nickname == Player.Nickname && player.IsCardsKnown);
        }
    }
}
