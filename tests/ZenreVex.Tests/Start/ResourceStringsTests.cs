using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace ZenreVex.Tests.Start
{
	/// <summary>Properties.Common, FilterEditor, Poker and RangeResearch read their strings from embedded .resx files: every one of them must be found.</summary>
	public class ResourceStringsTests
	{
		[Fact]
		public void EveryStringOfTheFourResourceClassesIsEmbedded()
		{
			var classes = new[] { typeof(ZenreVex.Properties.Common), typeof(ZenreVex.Properties.FilterEditor), typeof(ZenreVex.Properties.Poker), typeof(ZenreVex.Properties.RangeResearch) };
			var missing = classes
				.SelectMany(c => c.GetProperties(BindingFlags.Public | BindingFlags.Static)
					.Where(p => p.PropertyType == typeof(string) && string.IsNullOrEmpty((string)p.GetValue(null)))
					.Select(p => c.Name + "." + p.Name))
				.ToList();

			Assert.Empty(missing);
			Assert.Equal("Are you sure you want to delete", ZenreVex.Properties.Common.AreYouSureDelete);
			Assert.Equal("Position", ZenreVex.Properties.Poker.Position);
		}
	}
}
