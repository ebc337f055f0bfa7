/*
 * Holds the values read for one seated player: seat, stack, cards, hero marker, blind postings,
 * returned and won amounts, and tournament details. Every member is a plain get/set property with
 * no validation, so callers can fill it in any order. Nullable members stay null until set, which
 * lets readers tell an unset value from false or zero. TournamentInfo is the only property with
 * logic in its getter, creating its value on demand.
 */
namespace ZenreVex.ParseAndProcess
{
    public class PlayerParsedData
    {
        public string Nickname { get; set; }

        private double m_Stacksize;
        public double Stacksize
        {
            get
            {
                return m_Stacksize;
            }
            set
            {
                m_Stacksize = value;
            }
        }

        private int m_SeatNmb;
        public int SeatNmb
        {
            get
            {
                return m_SeatNmb;
            }
            set
            {
                m_SeatNmb = value;
            }
        }

        private Poker.PocketCards m_PocketCards;
        public Poker.PocketCards PocketCards
        {
            get
            {
                return m_PocketCards;
            }
            set
            {
                m_PocketCards = value;
            }
        }

        /// <summary>
        /// Plain bool, so it reads false when never set, unlike the nullable flags below.
        /// </summary>
        private bool m_IsHero = false;
        public bool IsHero
        {
            get
            {
                return m_IsHero;
            }
            set
            {
                m_IsHero = value;
            }
        }

        private double? m_ReturnedBet;
        public double? ReturnedBet
        {
            get
            {
                return m_ReturnedBet;
            }
            set
            {
                m_ReturnedBet = value;
            }
        }

        /// <summary>
        /// Nullable: null means the value was never set, which is distinct from an explicit false.
        /// The same holds for the blind-posting flags that follow.
        /// </summary>
        private bool? m_IsSittingOut;
        public bool? IsSittingOut
        {
            get
            {
                return m_IsSittingOut;
            }
            set
            {
                m_IsSittingOut = value;
            }
        }

        private bool? m_PostedSmallBlind;
        public bool? PostedSmallBlind
        {
            get
            {
                return m_PostedSmallBlind;
            }
            set
            {
                m_PostedSmallBlind = value;
            }
        }

        private bool? m_PostedBigBlind;
        public bool? PostedBigBlind
        {
            get
            {
                return m_PostedBigBlind;
            }
            set
            {
                m_PostedBigBlind = value;
            }
        }

        private bool? m_PostedBigBlindOutOfQueue;
        public bool? PostedBigBlindOutOfQueue
        {
            get
            {
                return m_PostedBigBlindOutOfQueue;
            }
            set
            {
                m_PostedBigBlindOutOfQueue = value;
            }
        }

        private bool? m_PostedSmallBlindOutOfQueue;
        public bool? PostedSmallBlindOutOfQueue
        {
            get
            {
                return m_PostedSmallBlindOutOfQueue;
            }
            set
            {
                m_PostedSmallBlindOutOfQueue = value;
            }
        }

        /// <summary>
        /// Starts at 0, not null like the other nullable amounts, so a reader sees zero rather than
        /// null when it was never assigned.
        /// </summary>
        private double? m_PotWonAtSd = 0;
        public double? PotWonAtSd
        {
            get
            {
                return m_PotWonAtSd;
            }
            set
            {
                m_PotWonAtSd = value;
            }
        }

        private double? m_AmountWon;
        public double? AmountWon
        {
            get
            {
                return m_AmountWon;
            }
            set
            {
                m_AmountWon = value;
            }
        }

        private PlayerTournamentInfoParseData m_TournamentInfo;
        /// <summary>
        /// The getter creates an empty info object on first access, so reads never return null and
        /// callers can chain AddPrize or AddBounty directly. Setting null only clears it, and the
        /// next read recreates it.
        /// </summary>
        public PlayerTournamentInfoParseData TournamentInfo
        {
            get
            {
                if (m_TournamentInfo == null)
                {
                    m_TournamentInfo = new PlayerTournamentInfoParseData();
                }

                return m_TournamentInfo;
            }

            set
            {
                m_TournamentInfo = value;
            }
        }

        /// <summary>
        /// Formats as seat, nickname and stack. For example, SeatNmb 3, Nickname "p1" and Stacksize
        /// 1500 give "Seat 3: p1 (1500)". The stack uses the current culture's number format.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Seat {0}: {1} ({2})", SeatNmb, Nickname, Stacksize);
        }
    }
}
