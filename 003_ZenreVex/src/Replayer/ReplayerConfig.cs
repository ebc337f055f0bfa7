using System.Linq;
using Common;
using ZenreVex.Database;
using ZenreVex.DataView;
using ZenreVex.Replayer;

namespace ZenreVex.Business
{
    public static class ReplayerConfig
    {
        /// <summary>
        /// Opens the replayer window on a hand of the database, as the HUD editor's preview does.
        /// </summary>
        public static void ShowReplayerWindow()
        {
            var hand = DatabaseService.GetHandsWithIdGreaterThan(0).CatchExceptions().FirstOrDefault();

            if (hand != null)
            {
                ReplayerService.ShowReplayer(ReplayerViewProps.Create(new HandViewProps { Hand = hand }).Build());
            }
        }
    }
}
