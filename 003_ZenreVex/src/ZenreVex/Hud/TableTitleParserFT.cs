/*
 * Parses a Full Tilt table title into flags and a table name cut before the first dash.
 */
using Common;
using ClientServerCommon;
using System;

namespace ZenreVex.Hud
{
	/// <summary>
	/// From "$0 FT $200 Guaranteed: Week B(Sunday) - $25,000 Gear - http://www.fulltiltpoker.eu/info/tournaments/default.aspx/?tablenumber=6"
	/// to "$0 FT $200 Guaranteed: Week B(Sunday)"
	/// </summary>
	public class TableTitleParserFT : ITableTitleDataHelper
	{
		public TableTitleData GetData(string tableTitle)
		{
			// The name stops one character before the first "-", which drops the space before it,
			// and a title with no dash makes Substring throw; only "CAP" or "Cap" sets IsCap.
			return new TableTitleData
			{
				TableTitle = tableTitle,
				TableName = tableTitle.Substring(0, tableTitle.IndexOf("-", StringComparison.Ordinal) - 1),
				IsCap = tableTitle.Contains("CAP") || tableTitle.Contains("Cap"),
				IsTourney = tableTitle.Contains("Tournament"),
				IsZoom = tableTitle.Contains(" Rush "),
				IsLimit = tableTitle.Contains("FL Hold'em"),
				IsOmaha = tableTitle.Contains(" Omaha "),
				IsHoldem = !tableTitle.Contains(" Omaha ")
			};
		}
	}
}
