/*
 * Fills the blinds-versus-steal cell for the current hand from the small and big blind players'
 * stats. Update finds both blind players, then takes each one's stat source. The viewed player's
 * source comes from the passed data, and the other blind's comes from a cache that this instance
 * keeps between calls. It then reads the stat that matches the cell's action type for each blind
 * and combines the two with a per-action calculation. Opportunities is set only when that
 * calculation yields a value.
 */
using System;
using System.Linq;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public partial class BlindsToStealBbSbViewLogical : FrameworkElementLogical
	{
		private readonly Database.PsdCache psdCache = new Database.PsdCache();

		public Common.FontOptions Font;
		public Common.FontOptions VsHeroFont;
		public string StatValueString;
		public bool ShowOpportunities;
		public int Opportunities;
		public Common.FontOptions OpportunitiesFontOptions;
		public bool ShowVsHeroStatValue;
		public bool SubstituteByVsHero;
		public bool ShowVsHeroOpportunities;
		public string StatValueStringVsHero;
		public int OpportunitiesVsHero;
		private StatisticsViewData viewData;
		private StatisticsViewContext viewContext;
		private double Opacity;
		private double cachedValue;


		public void Update(BlindsVsStealCellContent cellContent, StatisticsViewData data, StatisticsViewContext context)
		{
			if (data.CurrentHand == null)
				throw new InvalidOperationException("CurrentHand can't be null");

			PlayerInHand sbPlayer = data.CurrentHand.GetPlayer(Positions.SB);
			NicknameRoom? sbNickname = sbPlayer == null ? (NicknameRoom?)null : sbPlayer.Nickname.ToNicknameRoom(data.CurrentHand.Room);
			PlayerInHand bbPlayer = data.CurrentHand.GetPlayer(Positions.BB);
			NicknameRoom? bbNickname = bbPlayer == null ? (NicknameRoom?)null : bbPlayer.Nickname.ToNicknameRoom(data.CurrentHand.Room);

			// If either blind seat has no player, Update returns early and Opportunities keeps its
			// earlier value.
			if (!sbNickname.HasValue || !bbNickname.HasValue)
				return;

			// Matching data.Player means the viewed player's own Psd is reused rather than looked
			// up in the cache; the same rule applies to the big blind.
			var psdSb = Equals(sbNickname.Value, data.Player) ? data.Psd : psdCache.GetPsd(sbNickname.Value);
			var psdBb = Equals(bbNickname.Value, data.Player) ? data.Psd : psdCache.GetPsd(bbNickname.Value);

			var statSb = psdSb.GetGameTypeData(data.GameTypeOption.Id).GetRequiredStatData(RequiredStatsHelper.GetBlindsVsStealSbStat(cellContent.ActionType));
			var statBb = psdBb.GetGameTypeData(data.GameTypeOption.Id).GetRequiredStatData(RequiredStatsHelper.GetBlindsVsStealBbStat(cellContent.ActionType));
			var gameTypeSb = psdSb.GetGameTypeData(data.GameTypeOption.Id);
			var gameTypeBb = psdBb.GetGameTypeData(data.GameTypeOption.Id);

			double? statValue;
			// Call also passes each blind's fold-to-steal-vs-BTN value; any action type not listed
			// returns without changing anything.
			switch (cellContent.ActionType) {
				case ActionTypes.Raise:
					statValue = CalculateRaise(statBb?.StatValue?.Value, statSb?.StatValue?.Value);
					break;
				case ActionTypes.Call:
					statValue = CalculateCall(gameTypeBb?.GetRequiredStatData(RequiredStats.FoldToStealBBvsBTN)?.StatValue?.Value, gameTypeSb?.GetRequiredStatData(RequiredStats.FoldToStealSBvsBTN)?.StatValue?.Value,
											statBb?.StatValue?.Value, statSb?.StatValue?.Value);
					break;
				case ActionTypes.Fold:
					statValue = CalculateFold(statBb?.StatValue?.Value, statSb?.StatValue?.Value);
					break;
				default:
					return;
			}

			if (!statValue.HasValue)
				return;

			// The smaller count wins, so an SB with 40 opportunities and a BB with 25 gives 25.
			Opportunities = Math.Min(statSb.Opportunities, statBb.Opportunities);
		}
	}
}
