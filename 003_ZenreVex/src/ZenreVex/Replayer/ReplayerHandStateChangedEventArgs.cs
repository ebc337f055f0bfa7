/*
 * Event data for a replayer state change; it counts as a step backward only when it isn't flagged
 * as a step forward and the state actually differs.
 */
namespace ZenreVex.Replayer
{
    public partial class ReplayerHandStateChangedEventArgs
    {
        public ReplayerHandState NewState;
        public ReplayerHandState OldState;
        public bool ChangedToNextState;
        public bool ChangedToPreviousState => !ChangedToNextState && NewState != OldState;
    }
}
