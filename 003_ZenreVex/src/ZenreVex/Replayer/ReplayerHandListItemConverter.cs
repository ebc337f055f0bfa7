/*
 * Turns a Hand into a list item view model: the helper builds the item from the hand and its first
 * player's nickname, and the marked-hands provider supplies the item's starting marked flag.
 */
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using ZenreVex.Replayer.Helpers;
using Common;

namespace ZenreVex.Replayer
{
    public class ReplayerHandListItemConverter : IConverter<Hand, ReplayerHandListItemViewModel>
    {
        private readonly IPlayersProvider playersProvider;
        private readonly IMarkedHandsProvider markedHandsProvider;

        /// <summary>
        /// Both providers are kept as given and consulted again on every Convert call.
        /// </summary>
        public ReplayerHandListItemConverter(IPlayersProvider playersProvider, IMarkedHandsProvider markedHandsProvider)
        {
            this.playersProvider = playersProvider;
            this.markedHandsProvider = markedHandsProvider;
        }

        public ReplayerHandListItemViewModel Convert(Hand hand)
        {
            return new ReplayerHandListItemViewModel(ReplayerHandListItemHelper.Convert(hand, playersProvider.GetFirstPlayerNickname(hand)), markedHandsProvider.IsHandMarked(hand));
        }
    }
}
