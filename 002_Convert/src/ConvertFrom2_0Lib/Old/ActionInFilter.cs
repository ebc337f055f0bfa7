using ZenreVex.Poker;

namespace ConvertFrom2_0Lib.Old
{
    public partial class ActionInFilter
    {
        /// <summary>
        /// For protobuf-net: a read action starts from the other constructor's defaults.
        /// </summary>
        public ActionInFilter() : this(default(ActionTypes), false)
        {
        }
    }
}
