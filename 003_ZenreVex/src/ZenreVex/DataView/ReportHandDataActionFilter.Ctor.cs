using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class ReportHandDataActionFilter
    {
        /// <summary>
        /// No action rows: hits every hand. Protobuf adds the rows a saved filter holds (it writes nothing for an empty list).
        /// </summary>
        public ReportHandDataActionFilter()
        {
            PreflopActionRows = new List<PreflopActionRows>();
            FlopActionRows = new List<PostflopActionRows>();
            TurnActionRows = new List<PostflopActionRows>();
            RiverActionRows = new List<PostflopActionRows>();
            PreflopActionFacing = new List<PreflopActionFacing>();
        }
    }
}
