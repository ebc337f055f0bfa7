/*
 * Builds a PlayerDynamicDisplayData snapshot of one player in the current hand. It tags the
 * nickname with the hand's room, copies the street, fold state and preflop action flags, and
 * converts the effective stacks into big blinds and into M. A missing filter list becomes an empty
 * set.
 */
using ZenreVex.ParseAndProcess;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using Common;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Hud
{
    public class PlayerDynamicDisplayDataHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PlayerDynamicDisplayData GetData(Hand hand, PlayerInHand player, List<int> hitedDisplayFilters)
        {
            var pdd = new PlayerDynamicDisplayData()
            {
                Player = player.Nickname.ToNicknameRoom(hand.Room),
                CurrentStreet = hand.LastStreet,
            };

            // Consumers always receive a set, never null.
            pdd.HitedDisplayFiltersIds = hitedDisplayFilters != null ? hitedDisplayFilters.ToHashSet() : new HashSet<int>();

            pdd.IsFolded = player.IsFolded;

            pdd.OpenRaisedPreflop = player.OpenRaisedPreflop;
            pdd.Called3betPreflop = player.Called3betPreflop;
            pdd.CalledOpenRaisePreflop = player.CalledOpenRaisePreflop;
            pdd.Did3betPreflop = player.Did3betPreflop;
            pdd.IsHeadsUpOnFlop = player.WasHuOnFlop;

            // For example, an effective stack of 1500 with BBAmount 100 gives 15 before
            // RoundDeviation is applied. A null stack stays null instead of becoming zero.
            pdd.EffStackOnFirstActionInBB = player.EffStackOnFirstAction == null ? null : (double?)(player.EffStackOnFirstAction.Value / hand.BBAmount).RoundDeviation();
            pdd.EffStackOnFirstActionInM = player.EffStackOnFirstAction == null ? null : (double?)(player.EffStackOnFirstAction.Value / hand.M).RoundDeviation();

            // This does the same conversion for the effective stack measured among the players
            // counted by EffStackAmongVpipedOnFirstAction. It is likewise null when that value is
            // null.
            pdd.EffStackOnFirstActionAmongVpipedInBB = player.EffStackAmongVpipedOnFirstAction == null ? null : (double?)(player.EffStackAmongVpipedOnFirstAction.Value / hand.BBAmount).RoundDeviation();
            pdd.EffStackOnFirstActionAmongVpipedInM = player.EffStackAmongVpipedOnFirstAction == null ? null : (double?)(player.EffStackAmongVpipedOnFirstAction.Value / hand.M).RoundDeviation();

            pdd.PlayersLeftCount = hand.PlayersLeftCount;

            // With no hero in the hand, the hero counts as folded. The short-circuit means GetHero
            // is called only when HasHero is true.
            pdd.IsHeroFolded = !hand.HasHero || hand.GetHero().IsFolded;

            return pdd;
        }
    }
}
