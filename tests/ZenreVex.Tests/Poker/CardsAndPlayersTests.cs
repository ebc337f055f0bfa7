using System;
using Xunit;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Tests.Poker
{
	public class CardsAndPlayersTests
	{
		[Fact]
		public void PocketCardsAreReadAndWrittenBack()
		{
			PocketCards pocket = PocketCards.TryParse("JsAh");

			Assert.Equal("AhJs", pocket.AbbreviationAhJs);
			Assert.Equal("AJo", pocket.AbbreviationAJo);
			Assert.Equal(14, pocket.HighCard.Rank);
			Assert.Equal(Suits.Spades, pocket.LowCard.Suit);
		}

		[Theory]
		[InlineData("AhJx")]
		[InlineData("1hJs")]
		[InlineData("Ah")]
		public void BadCardsAreRefused(string text)
		{
			Assert.Null(PocketCards.TryParse(text));
			Assert.Throws<ArgumentException>(() => new PocketCards(text));
		}

		[Fact]
		public void PlayerOfAConvertedHandIsWrittenWithTheRoomAbbreviation()
		{
			Rooms room = PlanetConverterHelper.ReadRoomConvertedFrom("WPN_Table 7").Value;

			NicknameRoom player = "Hero,1".ToNicknameRoom(room);

			Assert.Equal(Rooms.WinningPokerNetwork, room);
			Assert.Equal("Hero,1,WPN", player.ToStr());
			Assert.Equal(new NicknameRoom("Hero,1", Rooms.WinningPokerNetwork), player);
			Assert.Null(PlanetConverterHelper.ReadRoomConvertedFrom("XYZ_Table 7"));
		}
	}
}
