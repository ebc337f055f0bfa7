using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Tests.Import
{
	public class HhFileTests
	{
		[Fact]
		public void FileIsSplitIntoHandsWithoutHeadersAndShortBlocks()
		{
			var pacific = new[]
			{
				"#Game No : 1234567890",
				"***** 888poker Hand History for Game 1234567890 *****",
				"$0.01/$0.02 Blinds No Limit Holdem - *** 15 01 2020 12:30:00",
				"Table Oslo 6 Max (Real Money)",
				"Seat 1 is the button",
				"Total number of players : 2",
				"Seat 1: Alice ( $2 )",
				"Seat 2: Bob ( $2.50 )",
				"Alice posts small blind [$0.01]",
				"Bob posts big blind [$0.02]",
				"** Dealing down cards **",
				"Alice folds",
				"** Summary **",
				"Bob collected [ $0.03 ]",
			};
			var junk = new[] { "", "some text the room wrote", "between two hands", "" };
			var file = Path.GetTempFileName();
			try
			{
				File.WriteAllLines(file, new[] { "\uFEFF" + pacific[0] }.Concat(pacific.Skip(1)).Concat(junk).Concat(pacific.Skip(1).Select(x => x.Replace("1234567890", "1234567891"))).Concat(new[] { "", "" }));

				var hands = new List<HandParseResult>();
				using (var reader = new HhFromFileEnumerator(file))
					while (reader.MoveNext())
						hands.Add(new PacificParser().Parse(reader.Current, reader.CurrentHhStrokes));

				Assert.Equal(new long[] { 1234567890, 1234567891 }, hands.Select(x => x.GameNumber));
				Assert.All(hands, x => Assert.Equal(0.03, x.GetPlayerData("Bob").PotWonAtSd));
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
