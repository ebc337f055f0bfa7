/*
 * Describes a poker game filter as boolean flags plus a players-in-hand range and a big-blind
 * amount range, all required protobuf members. Equals compares flags and ranges pairwise,
 * IsSubtypeOf decides whether this filter is at least as narrow as another, and Hits tests one
 * Hand against it. In Hits a flag left false adds no condition, while both ranges are always
 * checked.
 */
using System;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using ProtoBuf;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Poker
{
	[ProtoContract]
	public partial class GameType : IEquatable<GameType>
	{
		[ProtoMember(1, IsRequired = true)]
		public bool IsHoldem { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public bool IsOmaha { get; set; }

		[ProtoMember(3, IsRequired = true)]
		public bool IsNoLimit { get; set; }

		[ProtoMember(4, IsRequired = true)]
		public bool IsPotLimit { get; set; }

		[ProtoMember(5, IsRequired = true)]
		public bool IsLimit { get; set; }

		[ProtoMember(6, IsRequired = true)]
		public bool IsCash { get; set; }

		[ProtoMember(7, IsRequired = true)]
		public bool IsTourney { get; set; }
            
        [ProtoMember(9, IsRequired = true)]
		public bool IsZoom { get; set; }

		[ProtoMember(10, IsRequired = true)]
		public bool IsCap { get; set; }

		[ProtoMember(11, IsRequired = true)]
		public Range PlayersInHandRange { get; set; }

		[ProtoMember(12, IsRequired = true)]
		public Range BBAmountRange { get; set; }

		[ProtoMember(13, IsRequired = true)]
		public bool IsNoLimitOrPotLimit { get; set; }

		/// <summary>
		/// Each read builds a new instance with every flag false, so changing the result does not
		/// affect later reads.
		/// </summary>
		public static GameType Empty
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new GameType {IsHoldem = false, IsCash = false, IsNoLimitOrPotLimit = false}; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Equals(GameType other)
		{
			return IsHoldem == other.IsHoldem && IsOmaha == other.IsOmaha && IsNoLimit == other.IsNoLimit
				   && IsPotLimit == other.IsPotLimit && IsLimit == other.IsLimit && IsCash == other.IsCash
				   && IsTourney == other.IsTourney && IsZoom == other.IsZoom && PlayersInHandRange.Equals(other.PlayersInHandRange)
				   && IsCap == other.IsCap && BBAmountRange.Equals(other.BBAmountRange);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsSubtypeOf(GameType other)
		{
			// A no-limit-or-pot-limit requirement on other is met by this filter having that same
			// flag or plain IsNoLimit.
			if (other.IsNoLimitOrPotLimit && !IsNoLimitOrPotLimit && !IsNoLimit)
				return false;

			if ((other.IsNoLimit && !IsNoLimit) || (other.IsLimit && !IsLimit) || (other.IsCash && !IsCash)
				|| (other.IsTourney && !IsTourney) || (other.IsCap && !IsCap))
				return false;

			if ((other.IsHoldem && !IsHoldem) || (other.IsOmaha && !IsOmaha))
				return false;

			if ((other.IsPotLimit && !IsPotLimit) || (other.IsZoom && !IsZoom))
				return false;

			// A 2-to-10 players range or a zero-to-infinity big blind range on other acts as a
			// wildcard; otherwise other's range must contain this one.
			if (!other.PlayersInHandRange.IsFrom2To10 && !other.PlayersInHandRange.Contains(PlayersInHandRange, 0d))
				return false;

			return other.BBAmountRange.IsZeroToInf || other.BBAmountRange.Contains(BBAmountRange, 0d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Hits(Hand hand)
		{
			if (IsTourney && !hand.IsTourney)
			{
				return false;
			}

			if ((IsCash && hand.IsTourney) || (!PlayersInHandRange.Contains((double) hand.Players.Count, 0d)))
			{
				return false;
			}

			if (IsCap)
			{
				if (!hand.IsCap)
				{
					return false;
				}
			}

			// No-limit is checked by rejecting limit and pot-limit hands, not by a no-limit flag
			// on the hand; the Holdem check below likewise only rejects Omaha hands.
			if ((IsZoom && !hand.IsZoom) || (IsNoLimit && (hand.IsLimit || hand.IsPotLimit))
				|| (IsPotLimit && !hand.IsPotLimit) || (IsLimit && !hand.IsLimit))
			{
				return false;
			}

			if (IsHoldem)
			{
				if (hand.IsOmaha)
				{
					return false;
				}
			}

			if ((IsOmaha && !hand.IsOmaha) || !BBAmountRange.Contains(hand.BBAmount, 0d))
			{
				return false;
			}

			// Pot-limit hands pass, limit hands fail, and any other hand passes only if not
			// capped, so a capped no-limit hand is rejected.
			if (IsNoLimitOrPotLimit)
			{
				if (!hand.IsPotLimit)
				{
					if (!hand.IsLimit)
					{
						return !hand.IsCap;
					}

					return false;
				}
			}

			return true;
		}
	}
}
