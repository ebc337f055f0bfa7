/*
 * Holds a static per-room table of special tournaments, each given by a name, two numbers and a
 * currency, and returns a room's list through the GetValue extension.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Poker
{
	public class SpecialTournamentsHelper
	{
		/// <summary>
		/// Only PokerStars has entries; the dictionary and its lists are public and mutable.
		/// </summary>
		public static Dictionary<Rooms, List<SpecialTournamentInfo>> SpecialTrnies = new Dictionary<Rooms, List<SpecialTournamentInfo>>()
		{
			{ Rooms.PokerStars, new List<SpecialTournamentInfo>()
				{
					new SpecialTournamentInfo("Sunday Million", 200, 15, Currencies.Dollar),
					new SpecialTournamentInfo("The Big", 20, 2, Currencies.Dollar),
				}
			},
		};

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<SpecialTournamentInfo> GetSpecialTournaments(Rooms room)
		{
			return SpecialTrnies.GetValue(room);
		}
	}
}
