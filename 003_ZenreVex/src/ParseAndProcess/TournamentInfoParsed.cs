/*
 * Holds tournament-level details: id, buy-in, rake, speed type, currency, bounty settings, special
 * info and format flags. Every property is a nullable pass-through with no checks, so null means
 * never set and any combination of values is accepted. Per-player results such as place and prize
 * are kept in PlayerTournamentInfoParseData instead.
 */
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public class TournamentInfoParsed
    {
        private int? m_TournamentId;
        public int? TournamentId
        {
            get
            {
                return m_TournamentId;
            }
            set
            {
                m_TournamentId = value;
            }
        }

        private double? m_BuyIn;
        public double? BuyIn
        {
            get
            {
                return m_BuyIn;
            }
            set
            {
                m_BuyIn = value;
            }
        }

        private double? m_Rake;
        public double? Rake
        {
            get
            {
                return m_Rake;
            }
            set
            {
                m_Rake = value;
            }
        }

        /// <summary>
        /// Nullable enum, so an unset speed type stays null instead of falling back to the enum's
        /// default member.
        /// </summary>
        private TournamentSpeedTypes? m_SpeedType;
        public TournamentSpeedTypes? SpeedType
        {
            get
            {
                return m_SpeedType;
            }
            set
            {
                m_SpeedType = value;
            }
        }

        private Currencies? m_Currency;
        public Currencies? Currency
        {
            get
            {
                return m_Currency;
            }
            set
            {
                m_Currency = value;
            }
        }

        /// <summary>
        /// HasBounty and Bounty are set independently, and nothing here keeps them consistent.
        /// Bounty may hold a value while HasBounty is null or false.
        /// </summary>
        private bool? m_HasBounty;
        public bool? HasBounty
        {
            get
            {
                return m_HasBounty;
            }
            set
            {
                m_HasBounty = value;
            }
        }

        /// <summary>
        /// A tournament-wide figure, separate from the per-player Bounty accumulated by AddBounty.
        /// </summary>
        private double? m_Bounty;
        public double? Bounty
        {
            get
            {
                return m_Bounty;
            }
            set
            {
                m_Bounty = value;
            }
        }

        private SpecialTournamentInfo m_SpecialTournamentInfo;
        public SpecialTournamentInfo SpecialTournamentInfo
        {
            get
            {
                return m_SpecialTournamentInfo;
            }
            set
            {
                m_SpecialTournamentInfo = value;
            }
        }

        /// <summary>
        /// This flag and the three format flags that follow are independent, and the class allows
        /// several of them to be true at once.
        /// </summary>
        private bool? m_IsDoubleOrNothing;
        public bool? IsDoubleOrNothing
        {
            get
            {
                return m_IsDoubleOrNothing;
            }
            set
            {
                m_IsDoubleOrNothing = value;
            }
        }

        private bool? m_IsSpinNGo;
        public bool? IsSpinNGo
        {
            get
            {
                return m_IsSpinNGo;
            }
            set
            {
                m_IsSpinNGo = value;
            }
        }

        private bool? m_IsFreeroll;
        public bool? IsFreeroll
        {
            get
            {
                return m_IsFreeroll;
            }
            set
            {
                m_IsFreeroll = value;
            }
        }

        private bool? m_IsShootout;
        public bool? IsShootout
        {
            get
            {
                return m_IsShootout;
            }
            set
            {
                m_IsShootout = value;
            }
        }
    }
}
