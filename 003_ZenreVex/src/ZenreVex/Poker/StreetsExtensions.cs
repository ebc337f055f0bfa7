/*
 * Maps the Streets enum to and from short codes and full names, steps between adjacent streets,
 * and derives a hand stage and a numeric index from a street.
 */
using System;

namespace ZenreVex.Poker
{
	public static class StreetsExtensions
	{
		/// <summary>
		/// Matching is exact and case-sensitive, so lowercase codes throw ArgumentException like
		/// any other text.
		/// </summary>
		public static Streets ToStreet(this string streetStr)
		{
			switch (streetStr)
			{
				case "PF":
					return Streets.Preflop;
                case "F":
					return Streets.Flop;
				case "T":
					return Streets.Turn;
				case "R":
					return Streets.River;
			}

			throw new ArgumentException($"Can't convert \"{streetStr}\" to Street");
		}

		/// <summary>
		/// Gives the same codes ToStreet accepts, so the two round-trip; unlisted values throw.
		/// </summary>
		public static string ToShortAbbr(this Streets street)
		{
			switch (street)
			{
				case Streets.Preflop:
					return "PF";
				case Streets.Flop:
					return "F";
				case Streets.Turn:
					return "T";
				case Streets.River:
					return "R";
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Unlike ToShortAbbr, unlisted values give null rather than an exception.
		/// </summary>
		public static string ToLongAbbr(this Streets street)
		{
			switch (street)
			{
				case Streets.Preflop:
					return "Preflop";
				case Streets.Flop:
					return "Flop";
				case Streets.Turn:
					return "Turn";
				case Streets.River:
					return "River";
			}

			return null;
		}

		/// <summary>
		/// River has no successor and yields null; unlisted values throw NotImplementedException
		/// here but InvalidOperationException in PreviousStreet.
		/// </summary>
		public static Streets? NextStreet(this Streets street)
		{
			switch (street)
			{
				case Streets.Preflop:
					return Streets.Flop;
				case Streets.Flop:
					return Streets.Turn;
				case Streets.Turn:
					return Streets.River;
				case Streets.River:
					return null;
				default:
					throw new NotImplementedException();
			}
		}

        public static Streets? PreviousStreet(this Streets street)
        {
            switch (street)
            {
                case Streets.Preflop:
                    return null;
                case Streets.Flop:
                    return Streets.Preflop;
                case Streets.Turn:
                    return Streets.Flop;
                case Streets.River:
                    return Streets.Turn;
                default:
                    throw new System.InvalidOperationException();
            }
        }

		public static HandStage ToHandStage(this Streets street)
		{
			return street == Streets.Preflop ? HandStage.Preflop : HandStage.Postflop;
		}

		public static int GetStreetIndex(this Streets street)
		{
			// Preflop maps to 0; every other street maps to its underlying enum value minus 2.
			return street == Streets.Preflop ? 0 : (int)street - 2;
		}
	}
}
