/*
 * Describes a poker game type and tests whether a parsed hand or table-title data matches it.
 * Equals compares variant, limit, zoom, cap, player count, big blind and buy-in, but not IsCash,
 * IsTourney or TableSize. Hits(Hand) also checks seats, zoom and table size. Hits(TableTitleData)
 * checks only variant, limit, format and cap, plus blind and buy-in. In both Hits methods a zero
 * BBAmount matches any blind.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Common;
using ZenreVex.ParseAndProcess;
using ClientServerCommon;

namespace ZenreVex.Poker;

public class GameTypeInHand : IEquatable<GameTypeInHand>
{
	public bool IsHoldem;

	public bool IsOmaha;

	public bool IsNoLimit;

	public bool IsPotLimit;

	public bool IsLimit;

	public bool IsCash;

	public bool IsTourney;

	public bool IsZoom;

	public bool IsCap;

	public int PlayersInHand;

	public int TableSize;

	public double BBAmount;

	public double? BuyIn;

	public bool Equals(GameTypeInHand other)
	{
		if (IsHoldem == other.IsHoldem && IsOmaha == other.IsOmaha && IsNoLimit == other.IsNoLimit && IsPotLimit == other.IsPotLimit && IsLimit == other.IsLimit && IsZoom == other.IsZoom && IsCap == other.IsCap && PlayersInHand == other.PlayersInHand && BBAmount.IsAlmostEqual(other.BBAmount))
		{
			return BuyIn.IsAlmostEqual(other.BuyIn);
		}
		return false;
	}

	public bool Hits(Hand hand)
	{
		// No-limit is derived as neither limit nor pot-limit. For example, a hand with IsLimit and
		// IsPotLimit both false requires IsNoLimit true.
		if (IsHoldem != !hand.IsOmaha || IsOmaha != hand.IsOmaha || IsNoLimit != (!hand.IsLimit && !hand.IsPotLimit) || IsPotLimit != hand.IsPotLimit || IsLimit != hand.IsLimit || IsCash != !hand.IsTourney || IsTourney != hand.IsTourney || IsCap != hand.IsCap || PlayersInHand != hand.Players.Count || IsZoom != hand.IsZoom || TableSize != hand.TableSize)
		{
			return false;
		}
		if (!BBAmount.IsAlmostZero() && !BBAmount.IsAlmostEqual(hand.BBAmount))
		{
			return false;
		}
		// A null BuyIn and a hand without tournament info both become 0 and match. A BuyIn of 10
		// matches a buy-in of 9 plus a rake of 1.
		if ((BuyIn ?? 0.0).IsAlmostEqual(hand.TournamentInfo?.BuyInWithRake ?? 0.0))
		{
			return true;
		}
		// A zero BuyIn still matches a tournament hand whose currency is Points.
		if ((BuyIn ?? 0.0).IsAlmostZero())
		{
			HandTournamentInfo tournamentInfo = hand.TournamentInfo;
			if (tournamentInfo != null)
			{
				return tournamentInfo.Currency == Currencies.Points;
			}
			return false;
		}
		return false;
	}

	public bool Hits(TableTitleData data)
	{
		if (IsHoldem != data.IsHoldem || IsOmaha != data.IsOmaha || IsNoLimit != (!data.IsLimit && !data.IsPotLimit) || IsPotLimit != data.IsPotLimit || IsLimit != data.IsLimit || IsCash != !data.IsTourney || IsTourney != data.IsTourney || IsCap != data.IsCap)
		{
			return false;
		}
		if (BBAmount.IsAlmostZero() || BBAmount.IsAlmostEqual(data.BBAmount))
		{
			// Unlike Hits(Hand), a null BuyIn here accepts any buy-in.
			if (BuyIn.HasValue)
			{
				return BuyIn.IsAlmostEqual(data.BuyIn);
			}
			return true;
		}
		return false;
	}
}
