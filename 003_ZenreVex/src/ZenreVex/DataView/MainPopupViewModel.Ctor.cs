using System.Globalization;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
	public partial class MainPopupViewModel
	{
		public MainPopupViewModel(StatisticsViewData data, StatisticsViewContext context)
		{
			_data = data;
			_context = context;
			Nickname = data.Nickname;
			HandsString = data.HandsCount.ToString(CultureInfo.InvariantCulture) + " hands";
			if (!context.IsRangeResearchReport)
			{
				ColorMarkerDialog = new ColorMarkerDialogViewModel(data.Player, data.GameTypeOption, context);
				// the player's popup switches its own game type and profile (OnGameTypeSwitched, OnProfileSwitched)
				SwitchGametypeProfileDialog = new SwitchGametypeProfileDialogViewModel<PopupProfile>(data.GameTypeOption, context.PopupProfile.Id, this, ConfigGameTypes.I.PreviousGameTypesInPopup);
			}
		}
	}
}
