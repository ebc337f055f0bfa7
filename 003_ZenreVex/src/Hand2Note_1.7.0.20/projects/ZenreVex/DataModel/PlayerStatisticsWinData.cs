/*
 * Holds per-player winnings aggregates that protobuf-net can serialize: cash results, a split
 * between cash and tournament data, and per-tournament summaries keyed by tournament id.
 * Single-hand records are built from a PlayerInHand and its Hand, then folded into running totals
 * with Add. Win rates are worked out from those totals each time they are read.
 * PlayerTournamentSummaries guards its dictionary with one lock; each update method creates an
 * entry on first touch and otherwise changes the existing one.
 */
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.ParseAndProcess;
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.DataModel
{
	/// <summary>
	/// Additive totals for one player; the currency amounts are in the configured main currency and
	/// the BB amounts are in big blinds.
	/// </summary>
	[ProtoContract]
	public class PlayerStatisticsWinData
	{
		[ProtoMember(1)]
		public double NetWon
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[ProtoMember(2)]
		public double AllinEv
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[ProtoMember(3)]
		public double NetWonFromHero
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[ProtoMember(4)]
		public double NetWonInBB
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[ProtoMember(5)]
		public double AllinEvInBB
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[ProtoMember(6)]
		public int HandsCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double WinRate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Zero or negative hand counts give 0 instead of dividing by zero.
				if (HandsCount <= 0)
				{
					return 0.0;
				}
				// Big blinds won per 100 hands; for example, 25 BB over 50 hands gives 25 * 100 /
				// 50 = 50.
				return NetWonInBB * 100.0 / (double)HandsCount;
			}
		}

		public double EvWinRate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (HandsCount <= 0)
				{
					return 0.0;
				}
				// Same per-100-hands scaling as WinRate, but it uses the all-in adjusted big blind
				// total.
				return AllinEvInBB * 100.0 / (double)HandsCount;
			}
		}

		/// <summary>
		/// Sums every stored field, so the derived rates of the result are weighted by hand count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(PlayerStatisticsWinData data)
		{
			NetWon += data.NetWon;
			AllinEv += data.AllinEv;
			NetWonFromHero += data.NetWonFromHero;
			NetWonInBB += data.NetWonInBB;
			AllinEvInBB += data.AllinEvInBB;
			HandsCount += data.HandsCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PlayerStatisticsWinData FromPlayerInHand(PlayerInHand player, Hand hand)
		{
			// Converts from the hand's currency to the main currency so that hands from different
			// currencies can be summed.
			double num = player.AmountWonInHand.ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency);
			// The BB fields divide unconverted amounts by the hand's big blind, so they are
			// unit-free. For example, winning 50 at a big blind of 2 gives 25 BB. AllinEv
			// subtracts the all-in EV difference from the amount actually won.
			return new PlayerStatisticsWinData
			{
				HandsCount = 1,
				NetWon = num,
				AllinEv = num - player.AllInEvDiff.ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency),
				NetWonFromHero = player.AmountWonFromHero.ConvertCurrencies(hand.Currency, ConfigCurrencies.I.MainCurrency),
				NetWonInBB = player.AmountWonInHand / hand.BBAmount,
				AllinEvInBB = (player.AmountWonInHand - player.AllInEvDiff) / hand.BBAmount
			};
		}
	}
	[ProtoContract]
	public partial class PlayerWinningsSummary
	{
		[ProtoMember(1)]
		public PlayerStatisticsWinData CashWinData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[ProtoMember(2)]
		public TournamentsWinData TournamentsWinData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Sum of the cash and tournament hand counts; it reads both parts directly.
		/// </summary>
		public int TotalHandsCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CashWinData.HandsCount + TournamentsWinData.HandsCount;
			}
		}

		/// <summary>
		/// Builds a one-hand summary. A cash hand fills only CashWinData; a tournament hand only
		/// changes TournamentsWinData.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PlayerWinningsSummary FromPlayerInHand(PlayerInHand player, Hand hand)
		{
			PlayerWinningsSummary playerWinningsSummary = new PlayerWinningsSummary();
			if (!hand.IsTourney)
			{
				playerWinningsSummary.CashWinData = PlayerStatisticsWinData.FromPlayerInHand(player, hand);
				return playerWinningsSummary;
			}
			playerWinningsSummary.TournamentsWinData.HandsCount = 1;
			if (player.TournamentInfo.LeftTournament)
			{
				// For tournaments paid in points, the prize and the buy-in are both recorded as 0.
				playerWinningsSummary.TournamentsWinData.OnFinishedTournament((hand.TournamentInfo.Currency == Poker.Currencies.Points) ? 0.0 : player.TournamentInfo.Prize, (hand.TournamentInfo.Currency == Poker.Currencies.Points) ? 0.0 : hand.TournamentInfo.BuyInWithRake);
			}
			if (player.TournamentInfo.RebuyAmount > 0.0)
			{
				playerWinningsSummary.TournamentsWinData.OnDidRebuy(player.TournamentInfo.RebuyAmount);
			}
			if (player.TournamentInfo.Bounty > 0.0)
			{
				playerWinningsSummary.TournamentsWinData.AddBounty(player.TournamentInfo.Bounty, hand.TournamentInfo.BuyInWithRake);
			}
			return playerWinningsSummary;
		}
	}
	[ProtoContract]
	public partial class PlayerTournamentSummaries
	{
		/// <summary>
		/// Keyed by tournament id; every method below reads or writes it only while holding
		/// _lockObject.
		/// </summary>
		[ProtoMember(1)]
		public Dictionary<int, PlayerTournamentSummary> Summaries;

		private readonly object _lockObject = new object();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PlayerTournamentSummary GetSummary(int tournamentId)
		{
			lock (_lockObject)
			{
				return Summaries.GetValue(tournamentId);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<PlayerTournamentSummary> GetAllSummaries()
		{
			lock (_lockObject)
			{
				// Returns a new list so callers can enumerate it outside the lock; the summary
				// objects in it are still the shared instances.
				return Summaries.Values.ToList();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<PlayerTournamentSummary> GetAllSummariesSorted()
		{
			lock (_lockObject)
			{
				return Summaries.Values.OrderBy((PlayerTournamentSummary x) => x.DateStart).ToList();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void IncrementRebuys(int tournamentId, int rebuysCount)
		{
			lock (_lockObject)
			{
				PlayerTournamentSummary value;
				if (Summaries.TryGetValue(tournamentId, out value))
				{
					// The count is cast to short before it is added, so values outside the short
					// range do not keep their value.
					value.RebuysCount += (short)rebuysCount;
					return;
				}
				value = new PlayerTournamentSummary();
				value.TournamentId = tournamentId;
				value.RebuysCount = (short)rebuysCount;
				Summaries.Add(tournamentId, value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateSummary(int tournamentId, double prize, int place, double bounty)
		{
			lock (_lockObject)
			{
				if (Summaries.TryGetValue(tournamentId, out PlayerTournamentSummary value))
				{
					// A place of 0 leaves the stored place unchanged.
					if (place != 0)
					{
						value.Place = place;
					}
					if (!prize.IsAlmostZero())
					{
						value.Prize += (float)prize;
					}
					if (!bounty.IsAlmostZero())
					{
						// The bounty is added to Prize, not to a separate field, so Prize holds
						// both amounts.
						value.Prize += (float)bounty;
					}
				}
				else
				{
					PlayerTournamentSummary playerTournamentSummary = new PlayerTournamentSummary();
					playerTournamentSummary.TournamentId = tournamentId;
					playerTournamentSummary.Place = place;
					// A new entry stores the prize and the bounty as one sum even when either one
					// is near zero.
					playerTournamentSummary.Prize = (float)(prize + bounty);
					Summaries.Add(tournamentId, playerTournamentSummary);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateHandsCountAndDates(Hand hand)
		{
			lock (_lockObject)
			{
				PlayerTournamentSummary value;
				if (Summaries.TryGetValue(hand.TournamentInfo.TournamentId, out value))
				{
					value.HandsCount++;
				}
				else
				{
					value = new PlayerTournamentSummary();
					value.TournamentId = hand.TournamentInfo.TournamentId;
					value.HandsCount = 1;
					value.DateStart = hand.DatePlayed;
					value.DateEnd = hand.DatePlayed;
					Summaries.Add(hand.TournamentInfo.TournamentId, value);
					return;
				}
				// Entries first created by IncrementRebuys or UpdateSummary have a default
				// DateStart, so the first hand sets it instead of taking the minimum.
				value.DateStart = ((value.DateStart == default(System.DateTime)) ? hand.DatePlayed : DateTimeHelper.Min(value.DateStart, hand.DatePlayed));
				value.DateEnd = DateTimeHelper.Max(value.DateEnd, hand.DatePlayed);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(PlayerTournamentSummaries summaries)
		{
			lock (_lockObject)
			{
				foreach (PlayerTournamentSummary value3 in summaries.Summaries.Values)
				{
					// GetSummary takes the same lock again; Monitor locks can be re-entered by the
					// thread that holds them, so this does not block.
					PlayerTournamentSummary summary = GetSummary(value3.TournamentId);
					if (summary != null)
					{
						summary.Add(value3);
						continue;
					}
					// The incoming summary object is stored by reference, so this collection and
					// the source collection then share it.
					Summaries.Add(value3.TournamentId, value3);
				}
			}
		}
	}
}
