/*
 * Classifies a preflop action stamp, a string of action letters, into a PreflopActionFacing case
 * by stripping folds and testing the remainder against fixed patterns in order; any stamp no test
 * matches becomes Other.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Poker
{
	public static class PreflopActionFacingHelper
	{
		public static readonly List<PreflopActionFacing> AllPreflopActionFacingExceptOther = EnumHelper.GetValues<PreflopActionFacing>().NotEqual(PreflopActionFacing.Other).ToList();

		public static PreflopActionFacing ActionStampToPreflopActionFacing(this string actionStamp)
		{
			if (string.IsNullOrWhiteSpace(actionStamp) || actionStamp.CountOf('F') == actionStamp.Length)
				return PreflopActionFacing.Unopened;

			// Stamps made only of F returned Unopened above, so what is left after folds are
			// removed is tested for checks, limps and raises.
			actionStamp = actionStamp.Remove("F");
			if (actionStamp.CountOf('X') == actionStamp.Length)
				return PreflopActionFacing.BlindPostersOutOfQueue;
			if (actionStamp == "C")
				return PreflopActionFacing.OneLimper;

			// From here X counts as a call, so the stamp "XC" becomes "CC" and is classed as
			// TwoOrMoreLimpers.
			actionStamp = actionStamp.Replace("X", "C");
			if (actionStamp.CountOf('C') == actionStamp.Length)
				return PreflopActionFacing.TwoOrMoreLimpers;

			if (actionStamp == "R")
				return PreflopActionFacing.OneRaise;

			if (actionStamp == "RC")
				return PreflopActionFacing.RaiseAndOneCall;

			if (actionStamp.StartsWith("R") && actionStamp.CountOf('C') == actionStamp.Length - 1)
				return PreflopActionFacing.RaiseAndTwoOrMoreCalls;

			if (actionStamp == "RR")
				return PreflopActionFacing.TwoRaises;

			// everything else is type Other
			return PreflopActionFacing.Other;
		}
	}
}
