/*
 * Accumulates player statistics for reports: tournament money totals and a per-tournament ROI,
 * counts of finishing places shown as percentages, cumulative win-graph totals, and sets of
 * per-hand report data. TournamentsWinData keeps Roi as a running mean of per-tournament returns,
 * so every update method re-weights it by CompletedTournamentsCount. WinGraphPoint holds running
 * totals; subtracting two points gives a WinGraphVector delta, and Add folds a vector or point
 * back in. PlayerReportData guards its two sorted sets with LockObject, which must be assigned
 * before any Add call, because Monitor and lock throw on null. The protobuf-net member numbers
 * identify fields in stored data, so changing them breaks reading existing data.
 */
using System;
using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.DataModel
{
	[ProtoContract]
	public class TournamentsWinData
	{
		[ProtoMember(1)]
		public double Prizes { get; private set; }

		[ProtoMember(3)]
		public double BuyIns { get; private set; }

		[ProtoMember(4)]
		public int CompletedTournamentsCount { get; private set; }

		[ProtoMember(5)]
		public int HandsCount { get; set; }

		/// <summary>
		/// Mean of each tournament's (prize - buy-in) / buy-in, not weighted by stake: returns of
		/// +100% and -100% average to 0 whatever the buy-ins were.
		/// </summary>
		[ProtoMember(6)]
		public double Roi { get; private set; }

		public Poker.Currencies Currency
		{
			get { return Config.ConfigCurrencies.I.MainCurrency; }
		}

		public double RoiInPercents
		{
			get
			{
				// A NaN Roi is reported as 0 rather than passed on to the caller.
				if (!double.IsNaN(Roi)) return Roi * 100;
				return 0;
			}
		}

		public double NetWon
		{
			get { return Prizes - BuyIns; }
		}

		public void OnFinishedTournament(double prize, double buyInSum)
		{
			if (buyInSum > 0)
			{
				Prizes += prize;
				BuyIns += buyInSum;
				// Example: Roi 0.5 over 2 tournaments, then prize 30 on buy-in 10 gives a return
				// of 2, so (0.5*2 + 2) / 3 = 1. A non-positive buy-in still counts as completed
				// below, which widens the divisor for later updates.
				Roi = (Roi * CompletedTournamentsCount + (prize - buyInSum) / buyInSum) / (CompletedTournamentsCount + 1);
			}

			CompletedTournamentsCount++;
		}

		public void AddBounty(double bounty, double buyIn)
		{
			if (buyIn > 0)
			{
				Prizes += bounty;
				// A bounty adds bounty/buyIn to the sum of returns without adding a tournament:
				// Roi 1 over 2 tournaments plus bounty 5 on buy-in 10 gives (2 + 0.5) / 2 = 1.25.
				// Only Prizes grows, not BuyIns.
				Roi = (Roi * CompletedTournamentsCount + bounty / buyIn) / CompletedTournamentsCount;
			}
		}

		public void OnDidRebuy(double buyIn)
		{
			if (buyIn > 0)
			{
				BuyIns += buyIn;
				// A rebuy removes one whole buy-in (a return of -1) from the sum: Roi 1 over 2
				// tournaments becomes (2 - 1) / 2 = 0.5. Only BuyIns grows.
				Roi = (Roi * CompletedTournamentsCount - 1 /*one buyIn*/) / CompletedTournamentsCount;
			}
		}

		public void Add(TournamentsWinData data)
		{
			if (data.BuyIns > 0)
			{
				Prizes += data.Prizes;
				BuyIns += data.BuyIns;

				// Merges the two means weighted by their tournament counts: 2 at 0.5 and 3 at 1.0
				// give (1 + 3) / 5 = 0.8. When data has no buy-ins, its count and hands are still
				// added but Roi is left as is.
				Roi = (Roi * CompletedTournamentsCount + data.Roi * data.CompletedTournamentsCount) /
							(CompletedTournamentsCount + data.CompletedTournamentsCount);
			}

			CompletedTournamentsCount += data.CompletedTournamentsCount;
			HandsCount += data.HandsCount;
		}

		/// <summary>
		/// Converts the prize and total invested from the tournament's currency into currency. A
		/// missing invested amount becomes 0 through GetValueOrDefault, which skips the money and
		/// Roi update but still counts the tournament. Returns this so calls can be chained.
		/// </summary>
		public TournamentsWinData Add(PlayerTournamentSummary summary, Poker.TournamentInfo tournamentInfo, Poker.Currencies currency)
		{
			if (summary == null)
				throw new ArgumentNullException("summary");

			if (tournamentInfo == null)
				throw new ArgumentNullException("tournamentInfo");

			float winGraphData = summary.Prize.ConvertCurrencies(tournamentInfo.Currency, currency);
			double buyInSum = summary.TotalMoneyInvested(tournamentInfo).GetValueOrDefault().ConvertCurrencies(tournamentInfo.Currency, currency);

			if (buyInSum > 0)
			{
				Prizes += winGraphData;
				BuyIns += buyInSum;

				Roi = (Roi * CompletedTournamentsCount + (winGraphData - buyInSum) / buyInSum) / (CompletedTournamentsCount + 1);
			}

			CompletedTournamentsCount++;
			HandsCount += summary.HandsCount;

			return this;
		}
	}

	public class TournamentsPlacesData
	{
		/// <summary>
		/// Key - place, Value - count of tournaments where player get that place
		/// </summary>
		public int[] PlaceCounts = new int[12];
		public int TotalPlaces;

		/// <param name="place">if place is negative, that means that player have not got any reward</param>
		public TournamentsPlacesData AddPlace(int place)
		{
			if (place >= 0)
			{
				// Places 11 and above share bucket 11. Index 0 is counted for place 0 but no
				// percentage property reads it.
				PlaceCounts[place < 11 ? place : 11]++;
				TotalPlaces++;
			}
			else throw new ArgumentException(string.Format("place can't be {0}", place));

			return this;
		}

		public int GetPlaceCount(int place)
		{
			// Uses the same clamp as AddPlace. A negative place is not checked here and fails on
			// the array index.
			return PlaceCounts[place < 11 ? place : 11];
		}

		public double Places1st
		{
			get
			{
				// Share of counted places as a percentage passed through Rounded(1): 1 first place
				// out of 3 gives 33.33 before rounding. With no places yet it returns 0 instead of
				// dividing by zero.
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(1)/TotalPlaces*100).Rounded(1);

				return 0;
			}
		}

		public double Places2st
		{
			get
			{
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(2) / TotalPlaces * 100).Rounded(1);

				return 0;
			}
		}

		public double Places3st
		{
			get
			{
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(3) / TotalPlaces * 100).Rounded(1);

				return 0;
			}
		}

		public double Places4st
		{
			get
			{
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(4) / TotalPlaces * 100).Rounded(1);

				return 0;
			}
		}

		public double Places5st
		{
			get
			{
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(5) / TotalPlaces * 100).Rounded(1);

				return 0;
			}
		}

		public double Places6st
		{
			get
			{
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(6) / TotalPlaces * 100).Rounded(1);

				return 0;
			}
		}

		public double Places7st
		{
			get
			{
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(7) / TotalPlaces * 100).Rounded(1);

				return 0;
			}
		}

		public double Places8st
		{
			get
			{
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(8) / TotalPlaces * 100).Rounded(1);

				return 0;
			}
		}

		public double Places9st
		{
			get
			{
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(9) / TotalPlaces * 100).Rounded(1);

				return 0;
			}
		}

		public double Places10st
		{
			get
			{
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(10) / TotalPlaces * 100).Rounded(1);

				return 0;
			}
		}

		/// <summary>
		/// Reads the shared bucket that holds every place from 11 upward.
		/// </summary>
		public double Places11Higher
		{
			get
			{
				if (TotalPlaces != 0)
					return ((double)GetPlaceCount(11) / TotalPlaces * 100).Rounded(1);

				return 0;
			}
		}
	}

	/// <summary>
	/// Cumulative totals up to Date, in money and in big blinds, both overall and split at showdown
	/// and without showdown.
	/// </summary>
	[ProtoContract]
	public class WinGraphPoint
	{
		[ProtoMember(1)]
		public DateTime Date;

		[ProtoMember(2)]
		public int HandsCount;

		[ProtoMember(3)]
		public double AmountWon;

		[ProtoMember(4)]
		public double AmountWonAtSD;

		[ProtoMember(5)]
		public double AmountWonWithoutSD;

		[ProtoMember(6)]
		public double AllinEV;

		[ProtoMember(7)]
		public double AmountWonInBB;

		[ProtoMember(8)]
		public double AmountWonAtSDInBB;

		[ProtoMember(9)]
		public double AmountWonWithoutSDInBB;

		[ProtoMember(10)]
		public double AllinEVInBB;

		[ProtoMember(11)]
		public double AverageTablesCount;

		[ProtoMember(12)]
		public TimeSpan TimePlayed;

		/// <summary>
		/// Copies the vector's totals onto a point at the given date. AverageTablesCount is not
		/// copied and stays 0.
		/// </summary>
		public static WinGraphPoint FromWinGraphVector(WinGraphVector vector, DateTime date)
		{
			return new WinGraphPoint
			{
				Date = date,
				HandsCount = vector.HandsCount,
				AmountWon = vector.AmountWon,
				AmountWonAtSD = vector.AmountWonAtSD,
				AmountWonWithoutSD = vector.AmountWonWithoutSD,
				AllinEV = vector.AllinEV,

				AmountWonInBB = vector.AmountWonInBB,
				AmountWonAtSDInBB = vector.AmountWonAtSDInBB,
				AmountWonWithoutSDInBB = vector.AmountWonWithoutSDInBB,
				AllinEVInBB = vector.AllinEVInBB,

				TimePlayed = vector.TimePlayed
			};
		}

		/// <summary>
		/// The difference between two cumulative points is the activity between them: 500 hands at
		/// point1 and 200 at point2 give a vector of 300 hands, and Period is the gap between their
		/// dates. AverageTablesCount is not carried over.
		/// </summary>
		public static WinGraphVector operator -(WinGraphPoint point1, WinGraphPoint point2)
		{
			WinGraphVector result = new WinGraphVector {Period = point1.Date - point2.Date, HandsCount = point1.HandsCount - point2.HandsCount};
			result.AmountWon = point1.AmountWon - point2.AmountWon;
			result.AmountWonAtSD = point1.AmountWonAtSD - point2.AmountWonAtSD;
			result.AmountWonWithoutSD = point1.AmountWonWithoutSD - point2.AmountWonWithoutSD;
			result.AllinEV = point1.AllinEV - point2.AllinEV;

			result.AmountWonInBB = point1.AmountWonInBB - point2.AmountWonInBB;
			result.AmountWonAtSDInBB = point1.AmountWonAtSDInBB - point2.AmountWonAtSDInBB;
			result.AmountWonWithoutSDInBB = point1.AmountWonWithoutSDInBB - point2.AmountWonWithoutSDInBB;
			result.AllinEVInBB = point1.AllinEVInBB - point2.AllinEVInBB;

			result.TimePlayed = point1.TimePlayed - point2.TimePlayed;

			return result;
		}

		/// <summary>
		/// Mutates this point in place and returns it; Date and AverageTablesCount are left
		/// unchanged.
		/// </summary>
		public WinGraphPoint Add(WinGraphVector vector)
		{
			AmountWon += vector.AmountWon;
			AmountWonAtSD += vector.AmountWonAtSD;
			AmountWonWithoutSD += vector.AmountWonWithoutSD;
			AllinEV += vector.AllinEV;

			AmountWonInBB += vector.AmountWonInBB;
			AmountWonAtSDInBB += vector.AmountWonAtSDInBB;
			AmountWonWithoutSDInBB += vector.AmountWonWithoutSDInBB;
			AllinEVInBB += vector.AllinEVInBB;

			TimePlayed += vector.TimePlayed;
			HandsCount += vector.HandsCount;
			return this;
		}

		/// <summary>
		/// Same field-by-field accumulation as the vector overload, taking the totals from another
		/// point.
		/// </summary>
		public WinGraphPoint Add(WinGraphPoint point)
		{
			AmountWon += point.AmountWon;
			AmountWonAtSD += point.AmountWonAtSD;
			AmountWonWithoutSD += point.AmountWonWithoutSD;
			AllinEV += point.AllinEV;

			AmountWonInBB += point.AmountWonInBB;
			AmountWonAtSDInBB += point.AmountWonAtSDInBB;
			AmountWonWithoutSDInBB += point.AmountWonWithoutSDInBB;
			AllinEVInBB += point.AllinEVInBB;

			TimePlayed += point.TimePlayed;
			HandsCount += point.HandsCount;
			return this;
		}

		/// <summary>
		/// Period is left at its default because a single point has no span.
		/// </summary>
		public WinGraphVector ToVector()
		{
			WinGraphVector result = new WinGraphVector();
			result.AmountWon = AmountWon;
			result.AmountWonAtSD = AmountWonAtSD;
			result.AmountWonWithoutSD = AmountWonWithoutSD;
			result.AllinEV = AllinEV;

			result.AmountWonInBB = AmountWonInBB;
			result.AmountWonAtSDInBB = AmountWonAtSDInBB;
			result.AmountWonWithoutSDInBB = AmountWonWithoutSDInBB;
			result.AllinEVInBB = AllinEVInBB;

			result.TimePlayed = TimePlayed;
			result.HandsCount = HandsCount;
			return result;
		}
	}

	[ProtoContract]
	public partial class PlayerReportData
	{
		/// <summary>
		/// SortedSet drops any item its comparer treats as equal to one already present, so Add and
		/// UnionWith ignore such duplicates.
		/// </summary>
		[ProtoMember(1)]
		public SortedSet<ReportHandData> CashDatas;
		[ProtoMember(2)]
		public SortedSet<ReportHandData> TourneysDatas;

		/// <summary>
		/// Not set here; it must be assigned before any Add method runs and shared by all callers
		/// that touch the sets.
		/// </summary>
		public object LockObject;

		public PlayerReportData Add(PlayerReportData reportData)
		{
			bool lockTaken =false;
			try
			{
				// The lockTaken overload lets the finally block release the monitor only if it was
				// actually acquired.
				System.Threading.Monitor.Enter(LockObject, ref lockTaken);
				// A null argument is ignored, but a non-null one must have both sets assigned.
				if (reportData != null)
				{
					CashDatas.UnionWith(reportData.CashDatas);
					TourneysDatas.UnionWith(reportData.TourneysDatas);
				}
			}
			finally
			{
				if (lockTaken) System.Threading.Monitor.Exit(LockObject);
			}
			return this;
		}

		public PlayerReportData AddCashData(List<ReportHandData> reportHandDatas)
		{
			lock (LockObject)
			{
				if (reportHandDatas != null)
					CashDatas.UnionWith(reportHandDatas);
			}
			return this;
		}

		public PlayerReportData AddTourneyData(List<ReportHandData> reportHandDatas)
		{
			lock (LockObject)
			{
				if (reportHandDatas != null)
					TourneysDatas.UnionWith(reportHandDatas);
			}
			return this;
		}

		public void Add(ReportHandData reportHandData)
		{
			bool lockTaken =false;
			try
			{
				System.Threading.Monitor.Enter(LockObject, ref lockTaken);
				// Routes each hand to one set by IsTourney; the return inside try still runs the
				// finally block, so the lock is released.
				if (reportHandData.IsTourney)
				{
					TourneysDatas.Add(reportHandData);
					return;
				}
				CashDatas.Add(reportHandData);
			}
			finally
			{
				if (lockTaken) System.Threading.Monitor.Exit(LockObject);
			}

		}
	}
}
