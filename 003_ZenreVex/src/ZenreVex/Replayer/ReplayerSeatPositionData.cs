using System.Windows;

namespace ZenreVex.Replayer
{
    public partial class ReplayerSeatPositionData
    {
        /// <summary>
        /// pars: the table image's width and height, then in pixels of that image the seat, the two hidden cards,
        /// the two shown cards, the dealer chip, the chips' left bottom corner and the color marker's top left.
        /// </summary>
        public ReplayerSeatPositionData(int tableSize, int seatIndex, bool chipAmountToTheLeftOfChips, double[] pars)
        {
            TableSize = tableSize;
            SeatIndex = seatIndex;
            ChipAmountToTheLeftOfChips = chipAmountToTheLeftOfChips;
            double width = pars[0];
            double height = pars[1];
            Point At(int i) => new Point(pars[2 + 2 * i] / width, pars[3 + 2 * i] / height);
            SeatPosition = At(0);
            HiddenHoldemCard1 = At(1);
            HiddenHoldemCard2 = At(2);
            ShownHoldemCard1 = At(3);
            ShownHoldemCard2 = At(4);
            DealerChipPosition = At(5);
            ChipsLeftBottomCorner = At(6);
            ColorMarkerTopLeft = At(7);
        }
    }
}
