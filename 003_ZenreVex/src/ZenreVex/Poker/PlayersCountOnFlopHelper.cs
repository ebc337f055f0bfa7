/*
 * Maps the number of players seen on a street to a PlayersCountOnFlop bucket, treating one and two
 * as Two and four upward as FourOrMore; negative counts throw.
 */
using System;

namespace ZenreVex.Poker
{
	public static class PlayersCountOnFlopHelper
	{
		public static PlayersCountOnFlop ToPlayersCountOnFlop(int playersCount)
		{
			if (playersCount == 0)
				return PlayersCountOnFlop.None;

			if (playersCount == 1 || playersCount == 2)
				return PlayersCountOnFlop.Two;

			if (playersCount == 3)
				return PlayersCountOnFlop.Three;

			if (playersCount > 3)
				return PlayersCountOnFlop.FourOrMore;

			throw new InvalidOperationException($"playersCount on street can't be {playersCount}");
		}
	}
}
