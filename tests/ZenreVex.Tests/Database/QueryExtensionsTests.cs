using System;
using System.Diagnostics;
using System.Linq;
using Common;
using Xunit;
using ZenreVex.Database;

namespace ZenreVex.Tests.Database
{
	/// <summary>The rows of a query of several result sets (as PT4Service.GetAllHandsQuery's cash then tournament hands),
	/// read through QueryExtensions: a reader that leaves off in the second set (the import cancelled) cancels the rest
	/// on the server, as in the first, instead of reading it to its end.</summary>
	public class QueryExtensionsTests
	{
		[Fact]
		public void LeavingOffInTheSecondResultSetCancelsTheRest()
		{
			var watch = Stopwatch.StartNew();

			var rows = "SELECT 0; SELECT generate_series(1, 200000000)"
				.ExecuteQuery(r => r.GetInt32(0), TestDatabase.Server.Open()).Take(2).ToList();

			Assert.Equal(new[] { 0, 1 }, rows);
			Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), $"took {watch.Elapsed}");
		}
	}
}
