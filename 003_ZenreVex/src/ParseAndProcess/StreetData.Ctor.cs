using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public partial class StreetData
    {
        /// <summary>
        /// A street with no actions and no board cards yet (the dynamic hands add them as the messages come).
        /// </summary>
        public StreetData()
        {
            Actions = new List<ActionInHand>();
            BoardCards = new List<Card>();
        }
    }
}
