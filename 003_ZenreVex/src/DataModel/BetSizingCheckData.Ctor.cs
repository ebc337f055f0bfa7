using ZenreVex.Model;

namespace ZenreVex.DataModel
{
    public partial class BetSizingCheckData
    {
        public BetSizingCheckData()
        {
        }

        /// <param name="id">short id of the bet sizing option</param>
        /// <param name="case">the action hit the option</param>
        /// <param name="opp">the action had the opportunity of the option</param>
        public BetSizingCheckData(int id, bool @case, bool opp, BetSizingOption betSizingOption)
        {
            Id = id;
            Case = @case;
            Opp = opp;
            BetSizingOption = betSizingOption;
        }
    }
}
