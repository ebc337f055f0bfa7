/*
 * Collects one player's tournament outcome: rebuy flags and amount, whether they left, finishing
 * place, prize and bounty. Each value is nullable, so an unset field stays null. Prize and Bounty
 * can be set directly or accumulated through AddPrize and AddBounty, which return the same object
 * so calls can be chained.
 */
namespace ZenreVex.ParseAndProcess
{
    public class PlayerTournamentInfoParseData
    {
        private bool? m_DidRebuy;
        public bool? DidRebuy
        {
            get
            {
                return m_DidRebuy;
            }
            set
            {
                m_DidRebuy = value;
            }
        }

        private bool? m_DidDoubleRebuy;
        public bool? DidDoubleRebuy
        {
            get
            {
                return m_DidDoubleRebuy;
            }
            set
            {
                m_DidDoubleRebuy = value;
            }
        }

        private double? m_RebuyAmount;
        public double? RebuyAmount
        {
            get
            {
                return m_RebuyAmount;
            }
            set
            {
                m_RebuyAmount = value;
            }
        }

        private bool? m_LeftTournament;
        public bool? LeftTournament
        {
            get
            {
                return m_LeftTournament;
            }
            set
            {
                m_LeftTournament = value;
            }
        }

        private int? m_Place;
        public int? Place
        {
            get
            {
                return m_Place;
            }
            set
            {
                m_Place = value;
            }
        }

        private double? m_Prize;
        public double? Prize
        {
            get
            {
                return m_Prize;
            }
            set
            {
                m_Prize = value;
            }
        }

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

        /// <summary>
        /// Treats a null Bounty as 0 and adds to it, so repeated calls sum. Starting from null,
        /// AddBounty(2.5) and then AddBounty(1) leave 3.5. Negative amounts lower the total.
        /// </summary>
        public PlayerTournamentInfoParseData AddBounty(double bounty)
        {
            Bounty = (Bounty ?? 0) + bounty;
            return this;
        }

        /// <summary>
        /// Same accumulation as AddBounty, applied to Prize. For example, Prize 10 followed by
        /// AddPrize(5) gives 15.
        /// </summary>
        public PlayerTournamentInfoParseData AddPrize(double prize)
        {
            Prize = (Prize ?? 0) + prize;
            return this;
        }
    }
}
