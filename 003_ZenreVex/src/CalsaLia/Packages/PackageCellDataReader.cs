/*
 * Turns a position label from a package cell into a Positions flag set and reports whether any
 * position was found. A few group keywords map straight to fixed sets. Any other text is scanned
 * against each enum value, and each matching name found at the end or before a comma is OR-ed into
 * the result.
 */
using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Packages
{
    public class PackageCellDataReader
    {
        /// <summary>
        /// Tries the read positions.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="pos">The output pos.</param>
        /// <returns>True if positions info is not empty and false if empty.</returns>
        public static bool TryReadPositions(string text, out Positions pos)
        {
            // pos starts at zero so that empty or unmatched text returns false.
            pos = 0;

            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            // With spaces removed, "UTG, MP" compares equal to the "UTG,MP" keyword.
            text = text.RemoveSpaces();
            text = text.Trim();


            // Only "total" and "any" ignore case; the other keywords must match exactly.
            if (text.ToLower() == "total" || text.ToLower() == "any")
            {
                pos = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;
                return pos != 0;
            }

            if (text == "Blinds")
            {
                pos = Positions.SB | Positions.BB;
                return pos != 0;
            }

            if (text == "EP")
            {
                pos = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2;
                return pos != 0;
            }

            if (text == "UTG,MP")
            {
                pos = Positions.MP1 | Positions.MP2;
                return pos != 0;
            }

            foreach (Positions positions in EnumHelper.GetValues<Positions>())
            {
                string curPosText = positions.ToString();
                if (curPosText == text)
                {
                    // An exact match means the remaining text is one name, so scanning stops.
                    pos = pos | positions;
                    break;
                }

                if (text.EndsWith(curPosText))
                {
                    pos = pos | positions;
                    // Stripping each matched name leaves only unread names for later enum values.
                    text = text.Remove(text.Length - curPosText.Length, curPosText.Length).Trim();
                }

                if (text.Contains(curPosText + ","))
                {
                    pos = pos | positions;
                    text = text.Replace(curPosText + ",", string.Empty).Trim();
                }
            }

            // Leftover text that matched no enum name is ignored.
            return pos != 0;
        }

    }
}
