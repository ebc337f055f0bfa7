/*
 * Starts the replayer module. It reopens the replayer window if settings say it was open and
 * registers the hand-history service. It then loads the saved profiles, and only after that
 * reports their count as a telemetry metric.
 */
using Common;
using ZenreVex.Business;
using ZenreVex.Config;
using ZenreVex.Replayer.Chips;
using ZenreVex.Settings;

namespace ZenreVex.Replayer
{
    public class ReplayerModule
    {
        /// <summary>
        /// Notifies the module that it has be initialized.
        /// </summary>
        public void Initialize()
        {
            if (SettingsProvider.Settings.ReplayerWindowSettings.IsOpen)
                ReplayerConfig.ShowReplayerWindow();

            Workflow.RegisterInstance<IShowHandHistoryService>(new ShowHandHistoryService());

            ReplayerProfileRepository.LoadProfiles();

            Telemetry.Telemetric.Main.TrackMetric(Telemetry.TeleMetrics.ReplayerCustomProfilesCount, ReplayerProfileRepository.Profiles.Count);
        }
    }
}
