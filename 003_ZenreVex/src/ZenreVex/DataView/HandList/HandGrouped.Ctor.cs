using ZenreVex.Model;

namespace ZenreVex.DataView.HandList
{
    public partial class HandGrouped
    {
        public HandGrouped()
        {
        }

        public HandGrouped(ZenreVex.ParseAndProcess.Hand hand, FilterGroup group)
        {
            Hand = hand;
            Group = group;
        }
    }

    public partial class HandIdGrouped
    {
        public HandIdGrouped()
        {
        }

        public HandIdGrouped(int handId, FilterGroup group)
        {
            HandId = handId;
            Group = group;
        }
    }
}
