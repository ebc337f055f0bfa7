using System.Globalization;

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
				ColorMarkerDialog = new ColorMarkerDialogViewModel(data.Player, data.GameTypeOption, context);
		}
	}
}
