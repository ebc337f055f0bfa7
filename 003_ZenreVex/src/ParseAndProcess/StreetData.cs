/*
 * Holds one street of a hand: its board cards, its actions and summary fields filled in elsewhere.
 * FromParsedData builds it from parsed data, and the lookup methods search Actions by nickname in
 * recorded order.
 */
using ZenreVex.Poker;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.ParseAndProcess
{
    public partial class StreetData
    {
        public Streets Street;
        public List<Card> BoardCards;
        public Card BoardStreetCard;
        public List<ActionInHand> Actions;
        public ActionTypes LastActionType { get; set; }
        public bool ContainsAllinAction { get; set; }
        public bool ActionCapped { get; set; }
        public int PlayersCount { get; set; }
        public double InitialPot { get; set; }
        public double InitialPotInBB { get; set; }

        /// <summary>
        /// Null when the street has no actions.
        /// </summary>
        public ActionInHand LastAction => Actions.LastOrDefault();

        public static StreetData FromParsedData(StreetParsedData data)
        {
            // BoardCards holds only this street's new cards: null preflop, all three on the flop,
            // and a one-card list on later streets.
            return new StreetData
            {
                Street = data.Street,
                BoardCards = data.Street == Streets.Preflop
                    ? null
                    : data.Street == Streets.Flop
                        ? data.BoardCards
                        : new List<Card> { data.BoardStreetCard },
                BoardStreetCard = data.BoardStreetCard,
                Actions = data.Actions.Select(ActionInHand.FromParsedData).ToList(),
            };
        }

        public IEnumerable<string> GetPlayersOnStreet()
        {
            return Actions.Select(x => x.Nickname).Distinct();
        }

        public ActionInHand GetPlayersFirstAction(string nickname)
        {
            return Actions.FirstOrDefault(x => x.Nickname == nickname);
        }

        public ActionInHand GetPlayersAction(string nickname, int index)
        {
            // Index is zero-based among this player's actions only; out of range throws.
            return Actions.Where(x => x.Nickname == nickname).ElementAt(index);
        }
    }
}
