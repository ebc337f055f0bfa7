/*
 * Lets the user preview the HUD profile being edited in the replayer and remembers which profile
 * was last selected. PreviewExecute picks a sample hand, first from a hand history stored in
 * config and then from the database. It wraps a CloneByProto copy of the root popup model in a
 * HudProfile carrying the current profile's Id and hands it to ReplayerService.
 * OnSelectedProfileChanged writes the selected profile's Id to config.
 */
using ZenreVex.Common;
using Gurock.SmartInspect;
using ZenreVex.Database;
using ZenreVex.Model;
using Common;
using System;
using ZenreVex.ParseAndProcess;
using System.Linq;
using ZenreVex.Telemetry;
using ZenreVex.Replayer;
using ZenreVex.DataView;

namespace ZenreVex.PopupHudEditor
{
    public partial class HudEditorViewModel : EditorViewModel<HudProfile>
    {
        #region Private fields
        /// <summary>
        /// Read only by PreviewCanExecute, where true disables preview.
        /// </summary>
        bool isReplayerOpen;
        #endregion

        public override bool PreviewCanExecute()
        {
            // A root popup is required because PreviewExecute clones its model.
            return RootPopup != null && !isReplayerOpen;
        }

        public override void PreviewExecute()
        {
            LogSessions.UserActions.LogMessage("User pressed PREVIEW in hud editor");
            Hand hand = null;
            // A configured hand history takes priority; if parsing returns null the database
            // fallback below still runs.
            if (!string.IsNullOrWhiteSpace(ConfigPopupHudEditor.I.PreviewedHandHistory))
                hand = ParseAndProcess.Hand.FromHandHistory(ConfigPopupHudEditor.I.PreviewedHandHistory);
            if (hand == null)
                hand = DatabaseService.GetHandsWithIdGreaterThan(0).CatchExceptions().FirstOrDefault(x => x.HasShowDown) ?? DatabaseService.GetHandsWithIdGreaterThan(0).CatchExceptions().FirstOrDefault();
            if (hand != null)
            {
                try
                {
                    var popup = RootPopup.GetModel(RootPopup.Model.CloneByProto());

                    // Fires at most once: only when the event is not yet tracked and some filter
                    // referenced by the popup resolves to a non-base filter. Unresolved filter ids
                    // are dropped by NotNull.
                    if (!Telemetric.TrackedOneTimeEvents.Contains(TeleEvents.CustomFilterShownInEditorPreview) && popup.GetAllFilterContainers()
                            .Select(x => MultyEntityExtensions.GetFilter(x.FilterId))
                            .NotNull()
                            .Any(x => x.IsBase == false))
                    {
                        Telemetric.TrackEventOnce(TeleEvents.CustomFilterShownInEditorPreview);
                    }

                    var handViewPropsBuilder = ReplayerViewProps.Create(new HandViewProps { Hand = hand });

                    // The preview profile keeps this.Profile's Id but carries the cloned popup
                    // rather than RootPopup.Model.
                    var replayerProps = handViewPropsBuilder.HudProfile(new HudProfile
                    {
                        Popup = popup,
                        Id = this.Profile.Id
                    }).EditorsPreview().ShowHud().Build();

                    ReplayerService.ShowReplayer(replayerProps);
                }
                catch (Exception ex)
                {
                    // Failures while building or opening the replayer are logged, not rethrown.
                    LogSessions.Editor.LogExceptionUnique("in HudEditor.PreviewExecute", ex);
                }
            }
        }

        protected override void OnSelectedProfileChanged(HudProfile obj)
        {
            // A null selection is ignored, and the base handler is not called for it.
            if (obj != null)
            {
                base.OnSelectedProfileChanged(obj);
                // Config is saved only when the Id actually differs, so reselecting the same
                // profile causes no write.
                if (ConfigPopupHudEditor.I.LastSelectedHudProfileId != obj.Id)
                {
                    ConfigPopupHudEditor.I.LastSelectedHudProfileId = obj.Id;
                    ConfigPopupHudEditor.I.Save();
                }
            }
        }
    }
}
