namespace ZenreVex.Replayer
{
    public partial class ReplayerHandStateChangedEventArgs
    {
        public ReplayerHandStateChangedEventArgs(ReplayerHandState oldState, ReplayerHandState newState, bool changedToNextState)
        {
            OldState = oldState;
            NewState = newState;
            ChangedToNextState = changedToNextState;
        }
    }
}
