namespace ZenreVex.Replayer
{
    public partial class ReplayerHandListItemViewModel
    {
        public ReplayerHandListItemViewModel(ReplayerHandListItem replayerHand, bool isMarked)
        {
            this.replayerHand = replayerHand;
            this.isMarked = isMarked;
        }
    }
}
