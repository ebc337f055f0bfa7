namespace ZenreVex.Replayer
{
    public partial class ReplayerSeatViewModel
    {
        /// <summary>The seat of a hand's state, placed on the table of the hand's current size.</summary>
        public ReplayerSeatViewModel(ReplayerSeatState state, ReplayerProfile profile, int tableSize, ReplayerHandViewModel parentHandViewModel)
        {
            ReplayerProfile = profile;
            ParentHandViewModel = parentHandViewModel;

            SetState(state);

            if (parentHandViewModel != null && parentHandViewModel.ReplayerSize.Width > 0)
            {
                Arrange(parentHandViewModel.ReplayerSize, profile, tableSize);
            }
        }
    }
}
