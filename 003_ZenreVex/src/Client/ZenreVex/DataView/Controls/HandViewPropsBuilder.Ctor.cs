using ZenreVex.DataView.Controls;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    public partial class HandViewPropsBuilder
    {
        /// <summary>
        /// Props of the hand: the replayer opens on a click unless AssignReplayer(false) is called.
        /// </summary>
        public HandViewPropsBuilder(Hand hand)
        {
            _props = new HandViewProps
            {
                Hand = hand,
                Options = new HandViewOptions { AssignReplayer = true },
                Context = new HandViewContext()
            };
        }
    }
}
