/*
 * A group provider that puts every hand in no group, returning null for any hand.
 */
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView.HandList
{
    public class NullHandGroupProvider : IHandGroupProvider
    {
        public FilterGroup GetGroup(Hand hand)
        {
            return null;
        }
    }
}
