/*
 * View model for the main statistics popup, holding its data, context, nickname and hands text,
 * and the profile and colour-marker dialogs. Its commands and switch callbacks all end in
 * StatisticsPopupService.ReopenMainPopup, passing this instance with a game type, profile id and
 * heros-mode flag. The two switch callbacks change and save ConfigGameTypes.I before reopening.
 */
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using System.Linq;

namespace ZenreVex.DataView
{
	public partial class MainPopupViewModel : ObservableObject, ISwitchProfileDialogObserver
	{
		private StatisticsViewData _data;
		/// <summary>
		/// Unlike Nickname, HandsString and ColorMarkerDialog, the Data, Context and
		/// SwitchGametypeProfileDialog setters raise no change notification.
		/// </summary>
		public StatisticsViewData Data
		{
			get => _data;
			set => _data = value;
		}

		private StatisticsViewContext _context;
		public StatisticsViewContext Context
		{
			get => _context;
			set => _context = value;
		}

		private string _nickname;
		public string Nickname
		{
			get => _nickname;
			set
			{
				_nickname = value;
				RaisePropertyChanged(nameof(Nickname));
			}
		}

		private string _handsString;
		public string HandsString
		{
			get => _handsString;
			set
			{
				_handsString = value;
				RaisePropertyChanged(nameof(HandsString));
			}
		}
		
		private ColorMarkerDialogViewModel _colorMarkerDialog;
		public ColorMarkerDialogViewModel ColorMarkerDialog
		{
			get => _colorMarkerDialog;
			set
			{
				_colorMarkerDialog = value;
				RaisePropertyChanged(nameof(ColorMarkerDialog));
			}
		}

		private SwitchGametypeProfileDialogViewModel<PopupProfile> _switchGametypeProfileDialog;
		public SwitchGametypeProfileDialogViewModel<PopupProfile> SwitchGametypeProfileDialog
		{
			get => _switchGametypeProfileDialog;
			set => _switchGametypeProfileDialog = value;
		}
		
		/// <summary>
		/// Every read builds a new RelayCommand. Because the two commands test
		/// Context.IsHerosStatisticsMode in opposite ways, only one of them can execute at a time.
		/// </summary>
		public ICommand SwitchToHerosStatisticsMode => new RelayCommand(() =>
		{
			StatisticsPopupService.ReopenMainPopup(this, Data.GameTypeOption, Context.PopupProfile.Id, true);
		}, () => !Context.IsHerosStatisticsMode);

		public ICommand SwitchBackToPlayersStats => new RelayCommand(() =>
		{
			StatisticsPopupService.ReopenMainPopup(this, Data.GameTypeOption, Context.PopupProfile.Id,
				false);
		}, () => Context.IsHerosStatisticsMode);

		/// <summary>
		/// The profile id is written onto the game type and the config is saved before the popup
		/// reopens, always in players' mode.
		/// </summary>
		public void OnProfileSwitched(GameTypeOption gameType, int profileId)
		{
			gameType.PopupProfileId = profileId;
			ConfigGameTypes.I.RequiresProfilesDialog = true;
			ConfigGameTypes.I.Save();
			StatisticsPopupService.ReopenMainPopup(this, gameType, profileId, false);
		}

		public void OnGameTypeSwitched(GameTypeOption gameType, int profileId)
		{
			// The game type is inserted at the front only when no Equals match exists. An existing
			// match is neither duplicated nor moved, and the config is saved either way.
			if (!ConfigGameTypes.I.PreviousGameTypesInPopup.Any(x => x.Equals(gameType)))
			{
				ConfigGameTypes.I.PreviousGameTypesInPopup.InsertAndRefresh(0, gameType);
			}

			ConfigGameTypes.I.Save();
			StatisticsPopupService.ReopenMainPopup(this, gameType, profileId, false);
		}
	}
}
