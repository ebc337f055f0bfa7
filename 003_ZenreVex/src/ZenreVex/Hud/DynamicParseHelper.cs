/*
 * Copies game flags and names parsed from a table title onto a hand, halving blinds for limit
 * games and attaching a tournament buy-in.
 */
using ClientServerCommon;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
	public class DynamicParseHelper
	{
		public static void ReadTitleData(Hand hand, TableTitleData titleData)
		{
			hand.IsCap = titleData.IsCap;
			hand.IsLimit = titleData.IsLimit;
			hand.IsOmaha = titleData.IsOmaha;
			hand.IsTourney = titleData.IsTourney;
			hand.IsZoom = titleData.IsZoom;
			hand.TableTitle = titleData.TableTitle;
			hand.TableName = titleData.TableName;

			// Both blinds are halved, so a BBAmount of 4 becomes 2.
			if (titleData.IsLimit) //divide by 2
			{
				hand.BBAmount = hand.BBAmount / 2;
				hand.SBAmount = hand.SBAmount / 2;
			}

			// A title that yields no buy-in gives BuyIn 0.
			if (hand.IsTourney)
				hand.TournamentInfo = new HandTournamentInfo {BuyIn = titleData.BuyIn ?? 0};
		}
	}
}
