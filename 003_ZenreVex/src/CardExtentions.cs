/*
 * Converts rank and suit abbreviations to values and parses card strings built from two-character
 * pairs. GetCards passes each pair to the Card constructor, while ReadCards and TryReadCards pull
 * cards one at a time through a StringReader and report failure instead of throwing.
 */
using System;
using System.Collections.Generic;
using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.Poker
{
	public static class CardExtentions
	{
		public static int ToCardRank(this string rankAbbreviation)
		{
            // Aces rank high at 14. Any unmatched input, including null, falls through to the
            // exception.
            switch (rankAbbreviation)
            {
                case "A":
                    return 14;
                case "K":
                    return 13;
                case "Q":
                    return 12;
                case "J":
                    return 11;
                case "T":
                    return 10;
                case "9":
                    return 9;
                case "8":
                    return 8;
                case "7":
                    return 7;
                case "6":
                    return 6;
                case "5":
                    return 5;
                case "4":
                    return 4;
                case "3":
                    return 3;
                case "2":
                    return 2;
            }

            throw new ArgumentException($"Can't convert \"{rankAbbreviation}\" to cards rank");
        }

		public static int ToCardRank(this char abbreviationChar)
		{
			if (abbreviationChar == 'A') return 14;
			if (abbreviationChar == 'K') return 13;
			if (abbreviationChar == 'Q') return 12;
			if (abbreviationChar == 'J') return 11;
			if (abbreviationChar == 'T') return 10;
			if (abbreviationChar <= '9' && '2' <= abbreviationChar)
			{
				// A digit maps to its offset from '0', so '7' gives 7.
				return abbreviationChar - '0';
			}

			// Unlike the string overload, an unknown character yields 0 instead of throwing.
			return 0;
		}

		public static Suits? ToCardSuitOrNull(this char suitChar)
		{
			switch (suitChar)
			{
				case 'c':
					return Suits.Clubs;
					case 'h':
						return Suits.Hearts;
						case 's':
							return Suits.Spades;
							case 'd':
								return Suits.Diamonds;
			}

			// Only lowercase c, h, s or d match, so 'H' yields null.
			return null;
		}

		public static List<Card> GetCards(this string str)
		{
			var cards = new List<Card>();

			try
			{
				// An odd-length string makes the final Substring throw, and a null string fails on
				// Length. Both surface as the ArgumentException below, with the cause kept.
				for (int i = 0; i < str.Length; i += 2)
				{
					cards.Add(new Card(str.Substring(i, 2)));
				}
			}
			catch (Exception ex)
			{
				throw new ArgumentException($"Can't read cards from \"{str}\"", ex);
			}

			return cards;
		}

        public static List<Card> ReadCards(this string str)
        {
            if (TryReadCards(str, out var cards))
                return cards;

            // Cards read before a failure are discarded.
            return null;
        }

        public static bool TryReadCards(this string str, out List<Card> cards)
        {
            var reader = new StringReader(str);
            cards = new List<Card>();

            // Reads one card per two characters, so "AhKd" asks the reader for two cards.
            for (int i = 0; i < str.Length / 2; i ++)
            {
                var card = reader.ReadCard();
                if (card == null)
                    return false;

                cards.Add(card);
            }

            return true;
        }
    }
}
