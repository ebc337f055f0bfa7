/*
 * View model whose seat list holds further instances of its own type, plus a private list of board
 * cards.
 */
namespace ZenreVex.Replayer
{
    using Common;
    using global::Common;
    using System.Collections.Generic;
    using ZenreVex.Poker;

    public class ReplayerStateViewModel : ObservableObject
    {
        public List<ReplayerStateViewModel> Seats { get; set; }
        private List<Card> Board { get; set; }
    }
}
