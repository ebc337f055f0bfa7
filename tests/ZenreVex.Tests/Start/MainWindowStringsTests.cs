using System.Linq;
using System.Reflection;
using Xunit;

namespace ZenreVex.Tests.Start
{
	/// <summary>Properties.MainWindow reads its strings from the embedded MainWindow.resx: every one of them must be found.</summary>
	public class MainWindowStringsTests
	{
		[Fact]
		public void EveryMainWindowStringIsEmbedded()
		{
			var missing = typeof(ZenreVex.Properties.MainWindow)
				.GetProperties(BindingFlags.Public | BindingFlags.Static)
				.Where(p => p.PropertyType == typeof(string) && string.IsNullOrEmpty((string)p.GetValue(null)))
				.Select(p => p.Name)
				.ToList();

			Assert.Empty(missing);
			Assert.Equal("Downloading required update...", ZenreVex.Properties.MainWindow.DownloadingRequiredUpdate);
		}
	}
}
