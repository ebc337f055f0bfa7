using System.Globalization;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Replayer;

namespace ZenreVex.Hud
{
    public partial class ReplayerHudController
    {
        /// <summary>
        /// The HUD over a replayer window: restarted on each hand the replayer switches to and updated on each of
        /// its states; hudProfile, when given, is the HUD shown instead of the game type's one.
        /// </summary>
        public ReplayerHudController(nint tableHwnd, ReplayerViewModel replayerViewModel, HudProfile hudProfile)
        {
            _tableHwnd = tableHwnd;
            _replayerViewModel = replayerViewModel;
            HudProfile = hudProfile;
            LockObject = new object();
            Name = "Replayer";
            _session = LogSessions.GetSession(Name + " " + tableHwnd.ToString(CultureInfo.InvariantCulture));

            IRegHelper = Workflow.Get<IRegHelper>();
            ProfileForGametypeProvider = Workflow.Get<IProfileForGametypeProvider>();
            ActionHitsStatRanges = Workflow.Get<IActionHitsStatRanges>();

            var currentHand = replayerViewModel.CurrentHand;
            _tableHudManager = new TableHudManager(tableHwnd, currentHand?.Hand?.Room ?? default, true);

            if (currentHand != null)
            {
                _currentReplayerHandViewModel = currentHand;
                currentHand.HandStateChanged += OnHandStateChanged;
            }

            replayerViewModel.CurrentHandChanged += OnReplayerHandChanged;
        }
    }
}
