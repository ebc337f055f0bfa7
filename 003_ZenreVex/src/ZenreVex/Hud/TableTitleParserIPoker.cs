/*
 * Parses an iPoker table title into flags from substring tests and a trimmed table name taken from
 * before the first "|".
 */
using Common;
using ClientServerCommon;
using System;
using System.Windows;
using System.Linq;

namespace ZenreVex.Hud
{
	public class TableTitleParserIPoker : ITableTitleDataHelper
	{
		public TableTitleData GetData(string tableTitle)
		{
			// A title without "|" makes Substring throw, and no buy-in is set here.
			return new TableTitleData
			{
				TableTitle = tableTitle,
				TableName = tableTitle.Substring(0, tableTitle.IndexOf("|", StringComparison.Ordinal)).Trim(),
				IsTourney = tableTitle.Contains("| Level"),
				IsZoom = tableTitle.StartsWith("Speed "),
                IsLimit = tableTitle.Contains("FL Hold'em"),
                IsOmaha = tableTitle.Contains(" Omaha "),
                IsHoldem = !tableTitle.Contains(" Omaha "),
			};
		}
	}
}
