/*
 * Holds one replayer card's screen rectangle, its hidden flag and the card it shows.
 */
using System.Windows;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
    public class ReplayerCardViewModel : ObservableObject
    {
            public Rect Bounds { get; set; }  

            /// <summary>
            /// Defaults to true, so each new card starts hidden.
            /// </summary>
            public bool IsHidden { get; set; } = true;

            public Card Card { get; set; }
    }
}
