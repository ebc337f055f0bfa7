using System.Runtime.CompilerServices;
using ZenreVex.DataView.Controls;
using ZenreVex.DataView.HandList;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    public partial class HandInTabsData
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandInTabsData(Hand hand, string heroname, IReplayerHandListProvider replayerHandListProvider)
        {
            handViewProps = new HandViewProps
            {
                Hand = hand,
                PlayerInFocus = heroname,
                Options = new HandViewOptions(),
                Context = new HandViewContext { ReplayerHandListProvider = replayerHandListProvider }
            };
            this.heroname = heroname;

            PlayerInHand hero = heroname == null ? null : hand.GetPlayer(heroname);
            if (hero != null)
            {
                netWon = hero.AmountWonInHand;
                evNetWon = hero.AmountWonInHand + hero.AllInEvDiff;
            }
        }
    }
}
