/*
 * Groups one street's board string with its list of parsed actions. Board cards are read from the
 * board string lazily, and AddAction tags each appended action with this street.
 */
using ZenreVex.Poker;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.ParseAndProcess
{
    public partial class StreetParsedData
    {
        private Streets m_Street;
        public Streets Street
        {
            get
            {
                return m_Street;
            }
            set
            {
                m_Street = value;
            }
        }

        public List<ActionParsedData> Actions;

        private string m_Board;
        public string Board
        {
            get
            {
                return m_Board;
            }
            set
            {
                m_Board = value;
            }
        }

        private List<Card> m_BoardCards;
        public List<Card> BoardCards
        {
            get
            {
                if (Board == null)
                {
                    return null;
                }
                // Parses the board once and caches the list, so later changes to Board do not
                // rebuild it.
                return m_BoardCards ?? (m_BoardCards = Board.ReadCards());
            }
        }

        public Card BoardStreetCard
        {
            get
            {
                // Compares by enum order, so the flop and every earlier street give null. Later
                // streets return the last board card, and a null Board there makes Last throw.
                if (Street <= Streets.Flop)
                {
                    return null;
                }
                return BoardCards.Last();
            }
        }

        public StreetParsedData(Streets street, string board, List<ActionParsedData> actions)
        {
            Actions = new List<ActionParsedData>();
            Street = street;
            Board = board;
            // A non-null list is used as is, not copied, and its actions keep whatever Street they
            // already have.
            if (actions != null)
            {
                Actions = actions;
            }
        }

        public void AddAction(ActionParsedData action)
        {
            action.Street = this.Street;
            Actions.Add(action);
        }
    }
}
