/*
 * Builds a freshly parsed copy of a hand from its history text, trims that copy back to an earlier
 * point in play, and then processes it. The caller's hand is left untouched. Each method uses the
 * reg helper passed in or, when that is null, the one resolved in the static constructor.
 */
using Common;
using ZenreVex.Database;
using ZenreVex.Poker;
using System.Linq;

namespace ZenreVex.ParseAndProcess
{
    public class HandHelper
    {
        private static readonly IRegHelper _iRegHelper;

        public static Hand GetPartialHandProcessed(Hand hand, int lastActionIndex, Streets lastStreet, IRegHelper iRegHelper = null)
        {
            Hand finalHand = Hand.FromHandHistoryUnprocessed(hand.HH, null, true, null);

            // An index of -1 means no street data is kept, while any other negative value
            // processes the full copy untrimmed.
            if (lastActionIndex == -1)
            {
                finalHand.RemoveAllStreetDatas();
                finalHand.Process(iRegHelper ?? _iRegHelper);
                return finalHand;
            }

            if (lastActionIndex < 0)
            {
                finalHand.Process(iRegHelper ?? _iRegHelper);
                return finalHand;
            }

            finalHand.RemoveAllStreetDatasUntil(lastStreet);
            // ElementAt throws when lastActionIndex is not below the count of GetAllActions.
            finalHand.RemoveActionUntil(finalHand.GetAllActions().ElementAt(lastActionIndex));
            finalHand.Process(iRegHelper ?? _iRegHelper);
            return finalHand;
        }

        public static Hand GetPartialHandAfterDeal(Hand hand, Streets lastStreet, IRegHelper iRegHelper = null)
        {
            Hand finalHand = Hand.FromHandHistoryUnprocessed(hand.HH, null, true, null);
            finalHand.RemoveAllStreetDatasUntil(lastStreet);
            // The last street stays in the copy, but with its action list emptied.
            finalHand.GetStreetData(lastStreet).Actions.Clear();
            finalHand.Process(iRegHelper ?? _iRegHelper);
            return finalHand;
        }

        public static Hand GetHandInInitialStateProcessed(Hand hand, IRegHelper iRegHelper = null)
        {
            Hand finalHand = Hand.FromHandHistoryUnprocessed(hand.HH, null, true, null);
            finalHand.RemoveAllStreetDatas();
            finalHand.IsPartial = true;
            finalHand.IsInInitialState = true;
            finalHand.Process(iRegHelper ?? _iRegHelper);
            return finalHand;
        }

        static HandHelper()
        {
            // This runs once, before the class is first used.
            _iRegHelper = global::Common.Workflow.Get<IRegHelper>();
        }
    }
}
