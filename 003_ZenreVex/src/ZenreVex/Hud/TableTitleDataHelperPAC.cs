/*
 * Classifies a table title by substring tests and, for tournaments, reads a buy-in from it.
 */
using Common;
using ClientServerCommon;

namespace ZenreVex.Hud
{
	public class TableTitleDataHelperPAC : ITableTitleDataHelper
	{
		public TableTitleData GetData(string tableTitle)
		{
			// Any title without PLO counts as hold'em, and a tournament buy-in is divided by 100
			// when ¢ appears, so 50 becomes 0.5.
			var titleData = new TableTitleData
			{
				TableTitle = tableTitle,
				IsLimit = tableTitle.Contains("FLH"),
				IsTourney = tableTitle.Contains("SNG") || tableTitle.StartsWith("Tour") || tableTitle.Contains("Sit & Go"),
				IsOmaha = tableTitle.Contains("PLO"),
				IsHoldem = !tableTitle.Contains("PLO")
			};

			//$50 no-limit hold'em
			if (titleData.IsTourney)
				titleData.BuyIn = tableTitle.ParseDouble() / (tableTitle.Contains("¢") ? 100 : 1);

			return titleData;
		}
	}
}
