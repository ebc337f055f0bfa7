/*
 * Combines a hand-data filter, a tournament-info filter and a rebuys range into one
 * protobuf-serialized report filter. It reports whether it matches everything, whether a given
 * tournament passes, and compares by value across all three parts.
 */
using System;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using ProtoBuf;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
	[ProtoContract]
	public partial class ReportFilter : IEquatable<ReportFilter>
	{
		[ProtoMember(1)]
		public ReportHandDataFilter ReportHandDataFilter;
		[ProtoMember(2)]
		public TournamentInfoFilter TournamentInfoFilter;
		[ProtoMember(3)]
		public Range RebuysRange;

		public bool IsRebuysRangeDefault
		{
			get
			{
				return RebuysRange.Overlaps(Range.ZeroToInf, 0);
			}
		}


		public bool HitsAllHands()
		{
			return ReportHandDataFilter.HitsAllHands() && TournamentInfoFilter.HitsAllHands() && IsRebuysRangeDefault;
		}


		/// <summary>
		/// Unlike HitsAllHands, this ignores the hand-data filter, so only the rebuys range and the
		/// tournament info decide.
		/// </summary>
		public bool HitsAllTournaments()
		{
			return IsRebuysRangeDefault && TournamentInfoFilter.HitsAllHands();
		}

		public bool HitsTournament(PlayerTournamentSummary summary, TournamentInfo tournamentInfo)
		{
			if (tournamentInfo == null)
				throw new ArgumentNullException("tournamentInfo");

			// A tournament passes only if its rebuy count falls within RebuysRange and its info
			// passes the tournament filter.
			return RebuysRange.Contains(summary.RebuysCount, 0) && TournamentInfoFilter.Hits(tournamentInfo);
		}


		#region Equality members

		public bool Equals(ReportFilter other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return ReportHandDataFilter.Equals(other.ReportHandDataFilter) && TournamentInfoFilter.Equals(other.TournamentInfoFilter) && RebuysRange.Equals(other.RebuysRange);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type match is required, so an instance of a derived type never equals a
			// plain ReportFilter.
			if (obj.GetType() != GetType()) return false;
			return Equals((ReportFilter)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Each part's hash is folded in by multiplying by 397 and XOR-ing, with null parts
				// counted as zero, over the same three fields that Equals compares.
				return (((ReportHandDataFilter != null ? ReportHandDataFilter.GetHashCode() : 0) * 397) ^ (TournamentInfoFilter != null ? TournamentInfoFilter.GetHashCode() : 0)) * 397 ^ (RebuysRange != null ? RebuysRange.GetHashCode() : 0);
			}
		}

		#endregion Equality members
	}
}
