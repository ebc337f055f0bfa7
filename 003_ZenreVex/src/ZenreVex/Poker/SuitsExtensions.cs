/*
 * Converts between card suits and the one-letter lowercase codes c, s, h and d. The two ToSuits
 * overloads accept only these lowercase letters, so an uppercase "S" throws ArgumentException.
 * ToAbbreviation throws NotImplementedException for any suit value outside the four handled.
 */
using System;

namespace ZenreVex.Poker
{
    public static class SuitsExtensions
    {
        public static string ToAbbreviation(this Suits suit)
        {
            switch (suit)
            {
                case Suits.Clubs:
                    return "c";
                case Suits.Spades:
                    return "s";
                case Suits.Hearts:
                    return "h";
                case Suits.Diamonds:
                    return "d";
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The string overload needs the whole string to be exactly one of the four letters. For
        /// example, "s " with a trailing space, or an empty string, throws.
        /// </summary>
        public static Suits ToSuits(this string abbreviation)
        {
            switch (abbreviation)
            {
                case "c":
                    return Suits.Clubs;
                case "s":
                    return Suits.Spades;
                case "h":
                    return Suits.Hearts;
                case "d":
                    return Suits.Diamonds;
                default:
                    throw new ArgumentException($"Can't convert \"{abbreviation}\" to Suits");
            }
        }

        public static Suits ToSuits(this char abbreviation)
        {
            switch (abbreviation)
            {
                case 'c':
                    return Suits.Clubs;
                case 's':
                    return Suits.Spades;
                case 'h':
                    return Suits.Hearts;
                case 'd':
                    return Suits.Diamonds;
                default:
                    throw new ArgumentException($"Can't convert \"{abbreviation}\" to Suits");
            }
        }
    }
}
