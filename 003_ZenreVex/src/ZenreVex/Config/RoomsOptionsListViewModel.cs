/*
 * Overrides list removal so that PokerStars room options are never removed, while items for every
 * other room go through the base removal.
 */
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    public partial class RoomsOptionsListViewModel : ListViewModel<RoomOptions, RoomOptionsViewModel>
    {
        public override void RemoveItem(RoomOptionsViewModel itemToRemove)
        {
            // The check uses only the item's Room value, so a PokerStars item stays listed and
            // only IsAware is set.
            if (itemToRemove.Room == Rooms.PokerStars)
                ConfigRoomsRestrictions.IsAware = true;
            else
                base.RemoveItem(itemToRemove);
        }
    }
}
