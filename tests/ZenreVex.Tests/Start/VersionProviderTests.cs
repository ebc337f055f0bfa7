using ClientServerCommon;
using Xunit;

namespace ZenreVex.Tests.Start
{
	/// <summary>The Loader hands the server's newest version to VersionProvider; the version dialog compares it, number by
	/// number, with the running one to offer a rollback.</summary>
	public class VersionProviderTests
	{
		[Theory]
		[InlineData(3, 2, 9, 5, true)]
		[InlineData(3, 2, 10, 0, true)]
		[InlineData(3, 2, 10, 1, false)]
		[InlineData(3, 10, 0, 0, false)]
		[InlineData(2, 9, 99, 99, true)]
		public void TheNewestVersionIsComparedNumberByNumber(int first, int second, int third, int fourth, bool higherOrEqual)
		{
			VersionProvider.VersionInfo = new VersionInfo { CurrentVersion = "3.2.10.0" };

			Assert.Equal(higherOrEqual, VersionProvider.IsHigherOrEqual(first, second, third, fourth));
		}
	}
}
