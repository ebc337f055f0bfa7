/*
 * Previews the edited popup against the player with the most hands, records a one-time telemetry
 * event when that preview contains a non-base filter, and persists the last selected profile id.
 */
using System;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Telemetry;

namespace ZenreVex.PopupHudEditor
{
    public class PopupEditorViewModel : EditorViewModel<PopupProfile>
    {
        public PopupEditorViewModel(PopupProfile popupProfile) : base(popupProfile) { }

        public override void PreviewExecute()
        {
            // Without any player the preview silently does nothing.
            PlayerHandsData playerHandsData = PlayersRepository.GetMostActivePlayer();
            if(playerHandsData == null)
                return;

            Popup popup = RootPopup.GetModel(RootPopup.Model.CloneByProto());

            if(!Telemetric.TrackedOneTimeEvents.Contains(TeleEvents.CustomFilterShownInEditorPreview) )
            {
                // Filter ids that resolve to nothing are dropped by NotNull before the base check.
                Filter[] filters = popup.GetAllFilterContainers().Select(x => MultyEntityExtensions.GetFilter(x.FilterId)).NotNull().ToArray();
                if(filters.Any(x => !x.IsBase))
                    Telemetric.TrackEventOnce(TeleEvents.CustomFilterShownInEditorPreview);
            }

            // The preview keeps the current profile's id but swaps in the built popup and sets the
            // editor-preview flag.
            StatisticsPopupService.ShowMainPopup(playerHandsData.Player.Nickname, playerHandsData.Player.Room, null,
                new StatisticsViewContext { IsEditorsPreview = true, PopupProfile = new PopupProfile { Popup = popup, Id = Profile.Id } });
        }

        public override bool PreviewCanExecute() => RootPopup != null && PlayersRepository.PlayersCount > 0;

        protected override void OnSelectedProfileChanged(PopupProfile obj)
        {
            base.OnSelectedProfileChanged(obj);

            // The config is written only when the id changes, and a null selection leaves it
            // untouched.
            if(obj != null && ConfigPopupHudEditor.I.LastSelectedPopupProfileId != obj.Id)
            {
                ConfigPopupHudEditor.I.LastSelectedPopupProfileId = obj.Id;
                ConfigPopupHudEditor.I.Save();
            }
        }
    }
}
