using System.Collections;
using System.ComponentModel;
using Xunit;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Poker;

namespace ZenreVex.Tests.DataView
{
	/// <summary>The tournaments' buy-ins report: each row's group (BuyInGroupPolicy) is titled through the report's
	/// converter and the rows are sorted by the report's sorter (ReportsWindow's group column, the rows' view).</summary>
	public class BuyInsReportTests
	{
		private static TournamentWinningsRow Row(float buyIn, float rake, Currencies currency) =>
			new TournamentWinningsRow { Title = new BuyInGroupPolicy().GetGroup(null, new TournamentInfo { BuyIn = buyIn, Rake = rake, Currency = currency }) };

		[Fact]
		public void ABuyInsRowIsTitledByItsBuyInAndRakeAndSortedByTheirTotal()
		{
			TournamentWinningsRow dollars = Row(11, 1, Currencies.Dollar), euros = Row(5.5f, 0.5f, Currencies.Euro);
			IReportRowTitleConverter converter = new BuyinsReportRowTitleConverter();

			Assert.True(converter.CanConvert(dollars.Title));
			Assert.Equal("$10+$1", converter.Convert(dollars.Title));
			Assert.Equal("€5+€0.5", converter.Convert(euros.Title));
			Assert.Equal(Properties.Common.Undefined, converter.Convert(new BuyInGroupPolicy().GetGroup(null, new TournamentInfo())));

			IComparer sorter = new BuyinReportSorter { SortDirection = ListSortDirection.Descending };
			Assert.True(sorter.Compare(dollars, euros) < 0);
		}
	}
}
