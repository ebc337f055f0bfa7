using System;
using Xunit;
using ZenreVex.DataModel;

namespace ZenreVex.Tests.DataView
{
	/// <summary>The places of the tournament results report (TournamentWinningsReportViewModel adds each summary's place).</summary>
	public class TournamentPlacesTests
	{
		[Fact]
		public void PlacesFromEleventhOnCountTogetherAndShareTheTotal()
		{
			var places = new TournamentsPlacesData().AddPlace(1).AddPlace(1).AddPlace(11).AddPlace(40);

			Assert.Equal(4, places.TotalPlaces);
			Assert.Equal(50, places.Places1st, 6);
			Assert.Equal(2, places.GetPlaceCount(25));
			Assert.Equal(50, places.Places11Higher, 6);
			Assert.Throws<ArgumentException>(() => places.AddPlace(-1));
		}
	}
}
