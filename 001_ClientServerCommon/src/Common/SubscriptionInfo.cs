/*
 * Protobuf subscription state with stake caps and feature flags. int.MaxValue in a cap means no
 * cap, which WithMaxLimits sets for all three.
 */
using System;
using System.Runtime.CompilerServices;
using Common;
using ProtoBuf;

namespace ClientServerCommon
{
	[ProtoContract]
	public class SubscriptionInfo : IEquatable<SubscriptionInfo>
	{
		[ProtoMember(1)]
		public bool IsActive;

		[ProtoMember(2)]
		public DateTime DateEnds;

		[ProtoMember(3)]
		public int NlCashMaxBb;

		[ProtoMember(4)]
		public int LimCashMaxBb;

		[ProtoMember(5)]
		public int MaxBuyIn;

		[ProtoMember(6)]
		public bool IsUnlimited;

		[ProtoMember(7)]
		public bool IsBoundToNickname;

		[ProtoMember(8)]
		public bool IsRangeResearchEnabled;

		[ProtoMember(9)]
		public bool IsDecisionAnalysisEnabled;

		/// <summary>
		/// True only when the no-limit cash cap is int.MaxValue, as WithMaxLimits sets it.
		/// </summary>
		public bool IsEdge => NlCashMaxBb == int.MaxValue;
		/// <summary>
		/// Only one cap is checked: tourney wins over limit, and otherwise the no-limit cap
		/// applies. With NlCashMaxBb 50 and limit 100 on a no-limit cash table, the result is
		/// false.
		/// </summary>
		public bool CoversLimits(int limit, bool isTourney, bool isLimit)
		{
			if (isTourney)
				return MaxBuyIn >= limit;
			if (isLimit)
				return LimCashMaxBb >= limit;

			return NlCashMaxBb >= limit;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SubscriptionInfo WithMaxLimits(int daysLeft)
		{
			return new SubscriptionInfo
			{
				IsActive = daysLeft > 0,
				DateEnds = DateTime.Now.AddDays(daysLeft),
				LimCashMaxBb = int.MaxValue,
				MaxBuyIn = int.MaxValue,
				NlCashMaxBb = int.MaxValue,
			};
		}

		#region Equals

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Equals(SubscriptionInfo other)
		{
			return IsActive == other.IsActive && DateEnds.AlmostEqual(other.DateEnds, 1d) &&
			       NlCashMaxBb == other.NlCashMaxBb && LimCashMaxBb == other.LimCashMaxBb &&
			       MaxBuyIn == other.MaxBuyIn && IsUnlimited == other.IsUnlimited;
		}

		#endregion
	}
}
