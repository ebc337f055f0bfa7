/*
 * Keeps the snapshots received for the current game number and resets them and the hero-fold flag
 * whenever a new game number arrives; every list access locks on the list itself.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace ZenreVex.Hud
{
    public class TableDynamicHandsFlow
    {
        private List<ParseAndProcess.Hand> _listOfSingleHandFromDynamicHandsData = new List<ParseAndProcess.Hand>();

        public long СurrentGamenumber = 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
		public ParseAndProcess.Hand GetLastHand()
        {
            lock (_listOfSingleHandFromDynamicHandsData)
            {
                // Returns null while no snapshot has been stored.
                return _listOfSingleHandFromDynamicHandsData.LastOrDefault();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsHandLast(ParseAndProcess.Hand hand)
        {
            lock (_listOfSingleHandFromDynamicHandsData)
            {
                return _listOfSingleHandFromDynamicHandsData.LastOrDefault() == hand;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDynamicHandReceived(ParseAndProcess.Hand hand)
        {
            lock (_listOfSingleHandFromDynamicHandsData)
            {
                // The game number starts at 0, so the first hand with a nonzero game number clears
                // the empty list; a repeat of the same number appends instead.
                if (hand.GameNumber != СurrentGamenumber)
                {
                    СurrentGamenumber = hand.GameNumber;
                    _listOfSingleHandFromDynamicHandsData.Clear();
                    IsHerosFoldHappened = false;
                }

                _listOfSingleHandFromDynamicHandsData.Add(hand);

                // The flag is only set here and cleared on a new game, so once the hero folds it
                // stays true for the rest of that game.
                if (hand.HeroPlayerByConfig != null && hand.HeroPlayerByConfig.IsFolded)
                {
                    IsHerosFoldHappened = true;
                }
            }
        }
        
        public bool IsHerosFoldHappened { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
    }
}
