using System;
using ZenreVex.Database;
using Xunit;

namespace ZenreVex.Tests.DataView
{
	public class QueryHelperTests
	{
		[Fact]
		public void HandsAreSelectedByIdInTheOrderGiven()
		{
			string query = QueryHelper.GetHandsQueryString(new[] { 42, 7, 19 });

			Assert.Equal("select hh_id, room_id,hh from handhistory WHERE hh_id IN (42,7,19) " +
			             "ORDER BY POSITION(',' || hh_id::text || ',' in ',42,7,19,')", query);
		}

		[Fact]
		public void AnEmptyListOfHandIdsHasNoQuery()
		{
			Assert.Throws<ArgumentOutOfRangeException>(() => QueryHelper.GetHandsQueryString(new int[0]));
		}
	}
}
