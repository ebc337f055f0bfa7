using System;
using Common;

namespace ZenreVex.Poker
{
	/// <summary>
	/// Описывает лимит игры, является более общим, чем просто блайнды
	/// годится как для сравнения кэш игр и турниров, так и для неопределенных
	/// лимитов, например неизвестный размер байин турнира таковым и оставшихся
	/// </summary>
	public class LimitInfo : IComparable<LimitInfo>, IComparable
	{
		public bool IsLimitCash, IsNoLimitCash, IsTourney;
		public int BbInCents;
		public int BuyInInCents;

		public int CompareTo(LimitInfo other)
		{
			return LimitValue().CompareTo(other.LimitValue());
		}

		public double LimitValue()
		{
			if (IsLimitCash)
				return BbInCents / 2.5;

			if (IsNoLimitCash)
				return BbInCents;

			if (IsTourney)
				return BuyInInCents / 50d;

			throw new InvalidOperationException("Can't get limit value");
		}

		public int CompareTo(object obj)
		{
			return CompareTo(obj.Cast<LimitInfo>());
		}

		public override string ToString()
		{
			if (IsTourney)
				return "Tourney " + BuyInInCents;

			if (IsLimitCash)
				return "Limit " + BuyInInCents;

			if (IsNoLimitCash)
				return "NL " + BbInCents;

			return "Undefined";
		}
	}
}
