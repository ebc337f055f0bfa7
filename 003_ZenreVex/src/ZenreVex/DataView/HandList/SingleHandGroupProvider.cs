/*
 * A group provider that gives every hand the one stored filter group, whichever hand is passed in.
 */
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView.HandList
{
    public class SingleHandGroupProvider : IHandGroupProvider
    {
        private readonly FilterGroup _group;
        public FilterGroup GetGroup(Hand hand)
        {
            return _group;
        }
    }
}
