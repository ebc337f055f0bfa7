/*
 * Opens the main statistics popup for a player, or brings forward one that is already open.
 * ShowMainPopup resolves the player's data, notes, game type and popup profile and completes the
 * context. It then either reuses this player's open main popup or builds the view data and hands
 * it to ManualPopupHelper.OpenMainPopup. ReopenMainPopup closes the current popup and calls
 * ShowMainPopup with a cloned context that carries the new profile, keeping the old window's
 * position. The shared services are fetched once from the Workflow container.
 */
using System.Linq;
using System.Windows;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public class StatisticsPopupService
	{
		private static PsdCache _psdCache;
		private static PlayerNotesProvider _notesProvider;
		private static IProfileForGametypeProvider _profileProvider;

		static StatisticsPopupService()
		{
			_psdCache = global::Common.Workflow.Get<PsdCache>();
			_notesProvider = global::Common.Workflow.Get<PlayerNotesProvider>();
			_profileProvider = global::Common.Workflow.Get<IProfileForGametypeProvider>();
		}

		public void ShowPopupEditorPreview()
		{

		}

	    public static void ReopenMainPopup(MainPopupViewModel mainPopupViewModel, GameTypeOption gameType, int profileId, bool isHerosStatisticsMode = false)
	    {
	        var context = mainPopupViewModel.Context.Clone();
	        context.PopupProfile = profileId.GetEntity<PopupProfile>();
	        context.IsHerosStatisticsMode = isHerosStatisticsMode;

	        // Remove old main popup
	        var existedPopup = global::Common.AppWindowsHelper.FindWindow(x => PopupHelper.GetIsMainPopup(x) && PopupHelper.GetPlayer(x).Equals(mainPopupViewModel.Data.Player));
            // Read before Close so the replacement can open at the same spot.
            var location = new Point(existedPopup.Left, existedPopup.Top);
	        existedPopup.Close();

            var newPopop = ShowMainPopup(mainPopupViewModel.Nickname, mainPopupViewModel.Data.Player.Room, gameType, context);
	        if (newPopop == null)
	            return;

            // A location of (0,0) counts as no position and leaves the new popup where
            // OpenMainPopup placed it.
            if (!location.Equals(new Point()))
            {
                newPopop.Left = location.X;
                newPopop.Top = location.Y;
            }
        }

		public static Window ShowMainPopup(string nickname, Poker.Rooms room, GameTypeOption gameType, StatisticsViewContext context, Hand currentHand = null, PlayersStatisticsData psd = null, bool closeOtherPopupOnPlayer = false)
		{
		    // A blank nickname shows an error dialog and returns null without opening anything.
		    if (string.IsNullOrWhiteSpace(nickname))
            {
                global::Common.Workflow.Get<global::Common.IMessageDialogService>().ShowOkDialog("Undefined player nickname");

                return null;
            }

            var player1 = nickname.ToNicknameRoom(room);

			if (psd == null)
                psd = _psdCache.GetItem(player1);

            var notes = _notesProvider.GetNotes(player1);

		    // Falls back from the argument to the game type from psd.GetMajorGameTypeId, then to
		    // the first configured game type, then to a new GameTypeOption.
		    var gameType1 = gameType ?? ZenreVex.Model.ConfigGameTypes.I.GetGameType(psd.GetMajorGameTypeId()) ?? ZenreVex.Model.ConfigGameTypes.I.FirstGameType ?? new GameTypeOption();

		    context.IsMainPopup = true;
            context.IsStatsPopup = false;

            if (context.PopupProfile == null)
                context.PopupProfile = gameType1.PopupProfile;

            // The hero name comes from the room config, or else from the hero-name config for this
            // room.
            if (context.IsHerosStatisticsMode)
                context.HeroPlayer = (ConfigRooms.I.GetHeroname(room) ?? ConfigHeronames.I.GetHeroname(room)).ToNicknameRoom(room);

			// The profile is taken from the context, then from the game type, then from the first
			// PopupProfile in the repository; if none exists, no popup opens.
			if (context.PopupProfile == null)
			{
				ZenreVex.Common.LogSessions.Main.LogWarning($"StatosticsPopupService.ShowMainPopup: No PopupProfile for gametype = {gameType1}");

                context.PopupProfile = global::Common.Workflow.Get<Repository<PopupProfile>>().ListObjects.FirstOrDefault();

                if (context.PopupProfile == null)
				    return null;
			}

			// Aggregators already on the context are kept; only the missing ones are created.
			context.FilterStatDataEventAggregator = context.FilterStatDataEventAggregator ?? new FiltersDataChangedEventAggregator();
            context.DisplayDataEventAggregator = context.DisplayDataEventAggregator ?? new DisplayDataChangedEventAggregator();
            context.BadgeActivatedEventAggregator = context.BadgeActivatedEventAggregator ?? new PlayerBadgeActivatedEventAggregator();
            context.BadgeDeactivatedEventAggregator = context.BadgeDeactivatedEventAggregator ?? new PlayerBadgeDeactivatedEventAggregator();
            context.ExpressionEventAggregator = context.ExpressionEventAggregator ?? new ExpressionStatChangedEventAggregator();

            foreach (Window window in Application.Current.Windows)
            {
                if (PopupHelper.GetIsMainPopup(window))
                {
                    var player = PopupHelper.GetPlayer(window);

                    // Other players' main popups are closed unless pinned; with
                    // closeOtherPopupOnPlayer, this player's popup is closed too and a fresh one
                    // opens below. The first match returns and ends the loop.
                    if (!player.Equals(player1) || closeOtherPopupOnPlayer)
                    {
                        window.CloseIfNotPinned();

                        continue;
                    }

                    window.Activate();

                    return window;
                }
            }

            // In hero mode the hero-specific psd queries are used, otherwise the regular ones,
            // both for gameType1.Id.
            var viewData = new StatisticsViewData
            {
                CurrentHand = currentHand,
                GameTypeOption = gameType1,
                Psd = psd,

                HandsCount = context.IsHerosStatisticsMode ? psd.GetHerosHandsCount(gameType1.Id) : psd.GetHandsCount(gameType1.Id),
                GameTypeStatData = context.IsHerosStatisticsMode ? psd.GetHerosGameTypeDataFull(gameType1.Id) : psd.GetGameTypeDataFull(gameType1.Id),

                PlayerNotes = notes,
                FilterIdsWithNotes = notes.GetFilterIdsWithNotes()
            };

            var popupWindowNormalized = ManualPopupHelper.OpenMainPopup(viewData, context, context.PopupProfile);

		    return popupWindowNormalized;
		}
	}
}
