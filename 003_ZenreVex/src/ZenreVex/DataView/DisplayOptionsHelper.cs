/*
 * Decides whether a set of display options applies to a player in a hand. HitsOnHandStart and
 * HitsInitialOptions test options that are fixed when a hand begins, such as table size, blinds,
 * positions, stacks in big blinds and M, player type, room, ante and opportunity counts.
 * HitsInitialOptionsBasedOnPreviousHand runs the same kind of tests on estimated next-hand values.
 * HitsDynamicOptions tests what changes during play, and HitsOpportunities is shared by the static
 * checks.
 */
namespace ZenreVex.DataView
{
	using global::Common;
	using ZenreVex.Config;
	using ZenreVex.DataModel;
	using ZenreVex.Model;
	using ZenreVex.ParseAndProcess;
	using ZenreVex.Poker;
	using System;
	using System.Linq;
	using ZenreVex.Common;

	public static class DisplayOptionsHelper
	{
		/// <summary>
		/// Mask of every position; a HerosPosition equal to it means the hero's position is
		/// unrestricted.
		/// </summary>
		private const Positions AllPositions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;

		/// <summary>
		/// Options listing FiltersToHit never pass here, because those ids are matched only in
		/// HitsDynamicOptions. Otherwise the initial options, CanHitOnHandStart and the
		/// players-left count must all pass.
		/// </summary>
		public static bool HitsOnHandStart(Hand hand, PlayerInHand player, PlayerInHand hero, DisplayOptions displayOptions, int playerHandsCount, bool playerIsFish, GameTypeStatData gameTypeStatData, int contextFilterId)
		{
			if (displayOptions.FiltersToHit.Count > 0)
			{
				return false;
			}

			if (!HitsInitialOptions(hand, player, hero, displayOptions, playerHandsCount, playerIsFish, gameTypeStatData, contextFilterId))
			{
				return false;
			}

			if (!displayOptions.CanHitOnHandStart())
			{
				return false;
			}

			return displayOptions.PlayersLeftRange.Contains(hand.PlayersLeftCount);
		}

		/// <summary>
		/// Returns false at the first mismatching group and true only if every group passes,
		/// including the first-action stack check at the end.
		/// </summary>
		public static bool HitsInitialOptions(Hand hand, PlayerInHand player, PlayerInHand hero, DisplayOptions displayOptions, int playerHandsCount, bool playerIsFish, GameTypeStatData gameTypeStatData, int contextFilterId)
		{
			if (displayOptions.IsIgnored
				|| !displayOptions.InitialPlayersRange.Contains(hand.ActivePlayersCount)
				|| !displayOptions.BBRange.Contains(hand.BBAmount)
				|| (displayOptions.Position & player.Position) == 0
				|| (hero != null && !hero.IsSittingOut || displayOptions.HerosPosition != AllPositions) && (hero == null || (displayOptions.HerosPosition & hero.Position) == 0)
				|| !displayOptions.InitialStacksizeInMRange.Contains(player.InitialStacksizeInM)
				|| !displayOptions.InitialStacksizeInBBRange.Contains(player.InitialStacksizeInBB)
				|| !displayOptions.EffInitialStacksizeInMRange.Contains(player.EffInitialStacksizeInM)
				|| !displayOptions.EffInitialStacksizeInBBRange.Contains(player.EffInitialStacksizeInBB)
				|| !displayOptions.EffInitialStackAmongNextPlayersInBB.Contains(player.EffStackAmongNextPlayersInBB)
				|| !displayOptions.EffInitialStackAmongNextPlayersInM.Contains(player.EffStackAmongNextPlayersInM)
				|| !displayOptions.HandsRange.Contains(playerHandsCount))
			{
				return false;
			}

			if (displayOptions.IsInPositionToHero && (hero == null || !player.Position.IsInPosition(hero.Position, hand.ActivePlayersCount)))
			{
				return false;
			}

			if (displayOptions.IsOutOfPositionToHero && (hero == null || player.Position.IsInPosition(hero.Position, hand.ActivePlayersCount))
				|| displayOptions.IsReg && playerIsFish
				|| displayOptions.IsFish && !playerIsFish)
			{
				return false;
			}

			// A hero stack range in big blinds passes without a hero only if it is
			// zero-to-infinity; with a hero, the hero's initial stack must lie in it. The next
			// check applies the same rule in M.
			if (!(hero == null && displayOptions.HerosInitialStacksizeInBBRange.IsZeroToInf)
				&& !(hero != null && displayOptions.HerosInitialStacksizeInBBRange.Contains(hero.InitialStacksizeInBB)))
			{
				return false;
			}

			if (!(hero != null && displayOptions.HerosInitialStacksizeInMRange.Contains(hero.InitialStacksizeInM))
				&& !(hero == null && displayOptions.HerosInitialStacksizeInMRange.IsZeroToInf))
			{
				return false;
			}

			// Preflop position compares the ordering of the Positions values: in position needs
			// the player's value below the hero's, and out of position needs it above.
			if (displayOptions.IsInPositionToHeroPreflop && (hero == null || player.Position >= hero.Position)
				|| displayOptions.IsOutOfPositionToHeroPreflop && (hero == null || player.Position <= hero.Position)
				|| displayOptions.IsZoom && !hand.IsZoom
				|| displayOptions.IsPacific && hand.Room != Rooms.Pacific
				|| displayOptions.Ante.Contains(hand.Ante) == false)
			{
				return false;
			}

			// Effective stack versus hero is the smaller initial stack, so a player with 40 BB
			// against a hero with 25 BB gives 25 BB; a narrowed range with no hero fails.
			if (!HitsOpportunities(displayOptions, gameTypeStatData, contextFilterId)
				|| !displayOptions.EffInitialStackVsHeroInBB.IsZeroToInf && (hero == null || !displayOptions.EffInitialStackVsHeroInBB.Contains(Math.Min(player.InitialStacksizeInBB, hero.InitialStacksizeInBB)))
				|| !displayOptions.EffInitialStackVsHeroInM.IsZeroToInf && (hero == null || !displayOptions.EffInitialStackVsHeroInM.Contains(Math.Min(player.InitialStacksizeInM, hero.InitialStacksizeInM)))
				|| !displayOptions.Chipsum.Contains(hand.Chipsum)
				|| displayOptions.IncludingRooms != null && !displayOptions.IncludingRooms.Contains(hand.Room)
				|| displayOptions.ExcludingRooms != null && displayOptions.ExcludingRooms.Contains(hand.Room)
				|| displayOptions.IsNotPacific && hand.Room == Rooms.Pacific)
			{
				return false;
			}

			// A narrowed first-action stack range admits only the player who acts first in the
			// hand. Its result is final, measured in BB or M as IsEffStackOnFirstActionInBB
			// selects.
			if (!displayOptions.EffStackOnFirstActionRange.IsZeroToInf)
			{
				if (!player.IsFirstToActInHand)
				{
					return false;
				}

				return displayOptions.EffStackOnFirstActionRange.Contains(displayOptions.IsEffStackOnFirstActionInBB ? player.EffInitialStacksizeInBB : player.EffInitialStacksizeInM);
			}

			return true;
		}

		/// <summary>
		/// Same kind of tests as HitsInitialOptions, but on the player's and hero's estimated
		/// position, stack and active player count for the next hand.
		/// </summary>
		public static bool HitsInitialOptionsBasedOnPreviousHand(Hand hand, PlayerInHand player, PlayerInHand hero, DisplayOptions displayOptions, int handsCount, bool playerIsFish, GameTypeStatData gameTypeStatData, int contextFilterId)
		{
			if (!displayOptions.CanHitOnHandStart())
			{
				return false;
			}

			if (displayOptions.IsIgnored
				|| displayOptions.FiltersToHit.Count > 0
				|| !displayOptions.InitialPlayersRange.Contains(hand.ActivePlayersCount)
				|| !displayOptions.BBRange.Contains(hand.BBAmount)
				|| (displayOptions.Position & player.EstimatedPositionInNextHand) == 0)
			{
				return false;
			}

			// Unlike HitsInitialOptions, a sitting-out hero gets no exemption: the check is
			// skipped only when there is no hero and HerosPosition is AllPositions.
			if (!(hero == null && displayOptions.HerosPosition == AllPositions)
				&& (hero == null || (displayOptions.HerosPosition & hero.EstimatedPositionInNextHand) == 0))
			{
				return false;
			}

			// Estimated stacks are divided by the hand's M or big blind and rounded with
			// RoundDeviation; an estimated 2000 chips at a 100 big blind is 20 BB.
			if (!displayOptions.InitialStacksizeInMRange.Contains((player.EstimatedInitialStackInNextHand / hand.M).RoundDeviation())
				|| !displayOptions.InitialStacksizeInBBRange.Contains((player.EstimatedInitialStackInNextHand / hand.BBAmount).RoundDeviation())
				|| !displayOptions.EffInitialStacksizeInBBRange.Contains((player.EstimatedEffInitialStackInNextHand / hand.BBAmount).RoundDeviation()))
			{
				return false;
			}

			if (!displayOptions.EffInitialStacksizeInMRange.Contains((player.EstimatedEffInitialStackInNextHand / hand.M).RoundDeviation())
				|| !displayOptions.EffInitialStackVsHeroInBB.IsZeroToInf && (hero == null || !displayOptions.EffInitialStackVsHeroInBB.Contains((Math.Min(player.EstimatedInitialStackInNextHand, hero.EstimatedInitialStackInNextHand) / hand.BBAmount).RoundDeviation()))
				|| !displayOptions.EffInitialStackVsHeroInM.IsZeroToInf && (hero == null || !displayOptions.EffInitialStackVsHeroInM.Contains((Math.Min(player.EstimatedInitialStackInNextHand, hero.EstimatedInitialStackInNextHand) / hand.M).RoundDeviation())))
			{
				return false;
			}

			if (displayOptions.HerosInitialStacksizeInBBRange.IsZeroToInf == false
				&& (hero == null || !displayOptions.HerosInitialStacksizeInBBRange.Contains((hero.EstimatedInitialStackInNextHand / hand.BBAmount).RoundDeviation())))
			{
				return false;
			}

			if (!displayOptions.HerosInitialStacksizeInMRange.IsZeroToInf && (hero == null || !displayOptions.HerosInitialStacksizeInMRange.Contains((hero.EstimatedInitialStackInNextHand / hand.M).RoundDeviation()))
				|| !displayOptions.HandsRange.Contains(handsCount))
			{
				return false;
			}

			if (displayOptions.IsInPositionToHero && (hero == null || !player.EstimatedPositionInNextHand.IsInPosition(hero.EstimatedPositionInNextHand, hand.EstimatedActivePlayersCountInNextHand)))
			{
				return false;
			}

			if (displayOptions.IsOutOfPositionToHero && (hero == null || player.EstimatedPositionInNextHand.IsInPosition(hero.EstimatedPositionInNextHand, hand.EstimatedActivePlayersCountInNextHand)))
			{
				return false;
			}

			if (displayOptions.IsReg && playerIsFish
				|| displayOptions.IsFish && !playerIsFish
				|| displayOptions.IsInPositionToHeroPreflop && (hero == null || player.EstimatedPositionInNextHand >= hero.EstimatedPositionInNextHand)
				|| displayOptions.IsOutOfPositionToHeroPreflop && (hero == null || player.EstimatedPositionInNextHand <= hero.EstimatedPositionInNextHand)
				|| displayOptions.IsZoom && !hand.IsZoom
				|| displayOptions.IsPacific && hand.Room != Rooms.Pacific
				|| !displayOptions.Ante.Contains(hand.Ante)
				|| !HitsOpportunities(displayOptions, gameTypeStatData, contextFilterId)
				|| !displayOptions.Chipsum.Contains(hand.Chipsum)
				|| displayOptions.IncludingRooms != null && !displayOptions.IncludingRooms.Contains(hand.Room)
				|| displayOptions.ExcludingRooms != null && displayOptions.ExcludingRooms.Contains(hand.Room))
			{
				return false;
			}

			if (displayOptions.IsNotPacific && hand.Room == Rooms.Pacific)
			{
				return false;
			}

			return displayOptions.CanHitOnHandStart();
		}

		/// <summary>
		/// Checks options that depend on the current state of play: null options always pass, while
		/// ignored options or missing data never do.
		/// </summary>
		public static bool HitsDynamicOptions(DisplayOptions options, PlayerDynamicDisplayData data)
		{
			if (options == null)
			{
				return true;
			}

			if (options.IsIgnored || data == null)
			{
				return false;
			}

			// With IsIncludingFiltersOR at least one listed filter must already be hit, otherwise
			// all of them must; filters {3, 7} with only 3 hit pass under OR and fail under AND.
			if (options.FiltersToHit.Count > 0)
			{
				if (options.IsIncludingFiltersOR)
				{
					if (!options.FiltersToHit.Any((x) => data.HitedDisplayFiltersIds.Contains(x)))
					{
						return false;
					}
				}
				else
				{
					if (!options.FiltersToHit.All((x) => data.HitedDisplayFiltersIds.Contains(x)))
					{
						return false;
					}
				}
			}

			// Excluding filters reject on any hit in OR mode, but in AND mode only when every
			// listed filter is hit; an empty list excludes nothing.
			if (options.ExcludingFilters.Count > 0)
			{
				if (options.IsExcludingFiltersOR)
				{
					if (options.ExcludingFilters.Any((x) => data.HitedDisplayFiltersIds.Contains(x)))
					{
						return false;
					}
				}
				else
				{
					if (options.ExcludingFilters.All((x) => data.HitedDisplayFiltersIds.Contains(x)))
					{
						return false;
					}
				}
			}

			// The global hide-if-folded setting hides folded players even when
			// HideWhenPlayerFolded is off.
			if ((options.HideWhenPlayerFolded || ConfigHudGeneral.I.HideHudIfFolded) && data.IsFolded)
			{
				return false;
			}

			if (options.IsPlayerDid3bet && !data.Did3betPreflop)
			{
				return false;
			}

			if (options.IsPlayerDidCall3bet && !data.Called3betPreflop)
			{
				return false;
			}

			if ((options.IsPlayerDidCallOpenRaise && !data.CalledOpenRaisePreflop)
				|| (options.IsPlayerDidOpenRaise && !data.OpenRaisedPreflop))
			{
				return false;
			}

			if (options.IsHuOnFlop && !data.IsHeadsUpOnFlop)
			{
				return false;
			}

			// Each street level lets control through unless the current street is the one whose
			// Show flag is off, so ShowOnTurn false on the turn falls to the final return false. A
			// PlayersLeftRange of 2 to 10 counts as unrestricted.
			if (options.ShowOnPreflop || data.CurrentStreet != 0)
			{
				if (options.ShowOnFlop || data.CurrentStreet != Streets.Flop)
				{
					if (options.ShowOnTurn || data.CurrentStreet != Streets.Turn)
					{
						if (options.ShowOnRiver || data.CurrentStreet != Streets.River)
						{
							if (options.PlayersLeftRange.IsFrom2To10 || options.PlayersLeftRange.Contains(data.PlayersLeftCount))
							{
								// A narrowed first-action stack range needs a stored BB value; the
								// BB or M value is then picked by IsEffStackOnFirstActionInBB.
								if (options.EffStackOnFirstActionRange.IsZeroToInf || (data.EffStackOnFirstActionInBB != null && options.EffStackOnFirstActionRange.Contains(options.IsEffStackOnFirstActionInBB ? data.EffStackOnFirstActionInBB.Value : data.EffStackOnFirstActionInM.Value)))
								{
									// When narrowed, the Vpiped stack range decides the result and
									// fails without a stored value; otherwise every check has
									// passed.
									if (!options.EffStackOnFirstActionAmongVpipedRange.IsZeroToInf)
									{
										if (data.EffStackOnFirstActionAmongVpipedInBB != null)
										{
											return options.EffStackOnFirstActionAmongVpipedRange.Contains(options.IsEffStackOnFirstActionAmongVpipedInBB ? data.EffStackOnFirstActionAmongVpipedInBB.Value : data.EffStackOnFirstActionAmongVpipedInM.Value);
										}

										return false;
									}

									return true;
								}
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Passes when neither the options nor the context give a filter id, or when the range is
		/// unrestricted. The options' own id wins over the context id, so option id 0 with context
		/// 5 reads filter 5. Missing stat data counts as zero opportunities.
		/// </summary>
		public static bool HitsOpportunities(this DisplayOptions displayOptions, GameTypeStatData gameTypeStatData, int contextFilterId)
		{
			if (displayOptions.OpportuniesFilterId == 0 && contextFilterId == 0 || displayOptions.Opportunities.IsZeroToInf)
			{
				return true;
			}

			if (gameTypeStatData == null)
			{
				return displayOptions.Opportunities.Contains(0);
			}

			return displayOptions.Opportunities.Contains(gameTypeStatData.GetOpportunities(displayOptions.OpportuniesFilterId == 0 ? contextFilterId : displayOptions.OpportuniesFilterId));
		}
	}
}
