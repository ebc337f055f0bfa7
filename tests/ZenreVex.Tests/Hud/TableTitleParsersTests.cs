using System;
using System.IO;
using ClientServerCommon;
using Common;
using LicenseServerStandIn;
using Xunit;
using ZenreVex.Hud;
using ZenreVex.Poker;
using ZenreVex.Tests.Protocol;

namespace ZenreVex.Tests.Hud
{
	/// <summary>Table titles read as the HUD reads them: the parser TableTitleDataHelperFactory gives for the table's room
	/// (PokerStars titles are read by the server, here the licence server stand-in).</summary>
	public class TableTitleParsersTests
	{
		// Full Tilt's parser is the one the factory doesn't give
		private static ITableTitleDataHelper Parser(string room) =>
			room == "FullTilt" ? new TableTitleParserFT() : TableTitleDataHelperFactory.GeTableTitleDataHelper(Enum.Parse<Rooms>(room));

		private static string Read(string room, string title)
		{
			TableTitleData d = Parser(room).GetData(title);
			Assert.Equal(title, d.TableTitle);
			return $"{d.TableName}|{(d.IsTourney ? "T" : "")}{(d.IsZoom ? "Z" : "")}{(d.IsHoldem ? "H" : "")}{(d.IsOmaha ? "O" : "")}" +
			       $"|{(d.IsLimit ? "L" : "")}{(d.IsPotLimit ? "P" : "")}{(d.IsCap ? "C" : "")}|{d.BuyIn}";
		}

		[Theory]
		[InlineData("IPoker", "Speed Venice | NL Hold'em | €0.05/€0.10", "Speed Venice|ZH||")]
		[InlineData("IPoker", "Table 12 | PL Omaha | Level 3 (50/100)", "Table 12|TO||")]
		[InlineData("IPoker", "Bern | FL Hold'em | €1/€2", "Bern|H|L|")]
		[InlineData("Pacific", "Oslo 6 Max FLH $0.50/$1", "|H|L|")]
		[InlineData("Pacific", "SNG $5.50 PLO 100/200", "|TO||5.5")]
		[InlineData("Pacific", "Sit & Go 50¢ no-limit hold'em", "|TH||0.5")]
		[InlineData("Pacific", "888poker Lobby", "|H||")]
		[InlineData("WinningPokerNetwork", "Brazil - $0.05/$0.10 - Pot Limit Omaha", "Brazil|O|P|")]
		[InlineData("WinningPokerNetwork", "Lima - $1/$2 - Fixed Limit Hold'em Cap", "Lima|H|LC|")]
		[InlineData("WinningPokerNetwork", "$1,000 GTD (12345) - Table 7 - 50/100 - No Limit Hold'em", "$1,000 GTD (12345)|TH||")]
		[InlineData("Winamax", "Nice 05 / 0.01€-0.02€ NL Holdem", "Nice 05|||")]
		[InlineData("Winamax", "Expresso(123)#0 / Tournament Omaha 20-40", "Expresso(123)#0|TO||")]
		[InlineData("Microgaming", "Blaze - NL Hold'em - $0.05/$0.10 - Albion - 6 max", "Albion|ZH||")]
		[InlineData("Microgaming", "Pot Limit Omaha - $0.10/$0.25 - Dover - 6 max", "Dover|O|P|")]
		[InlineData("Microgaming", "Sunday Special - Table 3 - NL Hold'em - Level 4 - Table 3", "Table 3|TH||")]
		[InlineData("FullTilt", "$0 FT $200 Guaranteed: Week B(Sunday) - Tournament $25,000 CAP - http://www.fulltiltpoker.eu/?tablenumber=6", "$0 FT $200 Guaranteed: Week B(Sunday)|TH|C|")]
		[InlineData("FullTilt", "Helix - $1/$2 - Rush PL Omaha ", "Helix|ZO||")]
		public void TitlesGiveGameTypeLimitsAndTableName(string room, string title, string read)
		{
			Assert.Equal(read, Read(room, title));
		}

		[Theory]
		[InlineData("IPoker", typeof(ArgumentOutOfRangeException))]
		[InlineData("FullTilt", typeof(ArgumentOutOfRangeException))]
		[InlineData("WinningPokerNetwork", typeof(NullReferenceException))]
		[InlineData("Winamax", typeof(NullReferenceException))]
		[InlineData("Microgaming", typeof(ArgumentOutOfRangeException))]
		public void ATitleWithoutTheRoomsSeparatorIsNotRead(string room, Type exception)
		{
			// the HUD logs the exception and shows nothing for the hand (TableHudManager.HandleDynamicMsg)
			Assert.Throws(exception, () => Parser(room).GetData("Lobby"));
		}

		[Fact]
		public void PokerStarsTitleTheServerDoesNotRecogniseGivesNoGame()
		{
			var folder = Directory.CreateTempSubdirectory("standin").FullName;
			var server = new LicenseServer(0, 0, folder);
			server.Start();
			try
			{
				var sender = LicenseServerProtocolTests.Sender(server.Port);
				sender.RequestKeyUntilConnectedAsync(null).Wait();
				Workflow.RegisterInstance<IEncryptedMessageSender>(sender);

				// the stand-in recognises no title: the HUD then takes the hand for no hold'em game (HandFromMessageManager.GetHand)
				Assert.Equal("|||", Read("PokerStars", "Alpha II - $0.01/$0.02 USD - No Limit Hold'em - Logged In as Alice"));
			}
			finally
			{
				Workflow.RegisterInstance<IEncryptedMessageSender>(null);
				server.Dispose();
				Directory.Delete(folder, true);
			}
		}
	}
}
