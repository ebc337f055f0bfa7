/*
 * Converts and compares poker seats held in the Positions flag enum, where one seat is one bit and
 * a set of seats is their bitwise OR. Name parsing and abbreviations pair text with single flags,
 * while shifting, indexing and next-seat logic treat a seat as a bit index. Multi-seat masks are
 * rendered either by listing set bits from index 9 downward or by collapsing runs of neighbouring
 * bits into ranges through FormatRange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Poker
{
    public static class PositionExtensions
    {
        public const Positions AllPositions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 |
                                              Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;

        public const Positions EarlyPositions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2;
        public const Positions Blinds = Positions.SB | Positions.BB;
        public const Positions BtnCo = Positions.CO | Positions.BTN;
        public const Positions AllExceptBB = Positions.UTG | Positions.UTG1 | Positions.UTG2 |
                                                    Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB;

        /// <summary>
        /// Matching is case-insensitive because the input is upper-cased first; null fails inside
        /// ToUpper, and any other text throws ArgumentException carrying the input.
        /// </summary>
        public static Positions ToPosition(this string str)
        {
            switch (str.ToUpper())
            {
                case "BB":
                    return Positions.BB;
                case "SB":
                    return Positions.SB;
                case "BTN":
                    return Positions.BTN;
                case "CO":
                    return Positions.CO;
                case "MP2":
                    return Positions.MP2;
                case "MP1":
                    return Positions.MP1;
                case "MP":
                    return Positions.MP;
                case "UTG2":
                    return Positions.UTG2;
                case "UTG1":
                    return Positions.UTG1;
                case "UTG":
                    return Positions.UTG;
            }

            throw new ArgumentException("ToPosition: " + str);
        }

        /// <summary>
        /// Only single seats are accepted; NotDefined or a combined mask falls through to
        /// NotImplementedException.
        /// </summary>
        public static int DistanceToBtn(this Positions pos)
        {
            switch (pos)
            {
                //BTN
                case Positions.BTN:
                    return 0;
                //CO
                case Positions.CO:
                    return 1;
                //MP
                case Positions.MP:
                    return 4;
                //MP1
                case Positions.MP1:
                    return 3;
                //MP2
                case Positions.MP2:
                    return 2;
                //UTG
                case Positions.UTG:
                    return 7;
                //UTG1
                case Positions.UTG1:
                    return 6;
                //UTG2
                case Positions.UTG2:
                    return 5;
                //SB
                case Positions.SB:
                    return 9;
                //BB
                case Positions.BB:
                    return 8;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// NotDefined or a multi-seat mask yields null rather than an exception.
        /// </summary>
        public static string ToPosAbbr(this Positions pos)
        {
            switch (pos)
            {
                //BTN
                case Positions.BTN:
                    return "BTN";
                //CO
                case Positions.CO:
                    return "CO";
                //MP
                case Positions.MP:
                    return "MP";
                //MP1
                case Positions.MP1:
                    return "MP1";
                //MP2
                case Positions.MP2:
                    return "MP2";
                //UTG
                case Positions.UTG:
                    return "UTG";
                //UTG1
                case Positions.UTG1:
                    return "UTG1";
                //UTG2
                case Positions.UTG2:
                    return "UTG2";
                //SB
                case Positions.SB:
                    return "SB";
                //BB
                case Positions.BB:
                    return "BB";
            }

            return null;
        }

        /// <summary>
        /// Moves one bit higher and wraps to BB once past 1 &lt;&lt; (tableSize - 1). Example with
        /// tableSize 6: value 16 becomes 32, which is not above 32 and is returned, while value 32
        /// becomes 64 and gives BB.
        /// </summary>
        public static Positions GetNextPosition(this Positions pos, int tableSize)
        {
            var bit = (int) pos << 1;

            if (bit > (1 << (tableSize - 1)))
                return Positions.BB;

            return (Positions) bit;
        }

        public static bool IsInPosition(this Positions pos, Positions herosPos, int activePlayersCount)
        {
            // With two players only SB counts as in position, whatever the hero's seat.
            if (activePlayersCount == 2)
            {
                return pos == Positions.SB;
            }

            if (pos == Positions.NotDefined || herosPos == Positions.NotDefined)
                return false;

            //Check blinds
            if (pos == Positions.BB && herosPos == Positions.SB)
                return true;

            // The remaining checks compare underlying enum values, so they depend on the bit order
            // of Positions.
            if (pos < Positions.BTN)
                return false;

            if (pos < herosPos)
                return true;

            // Reached when pos is not below BTN and not below the hero.
            if (herosPos <= Positions.SB)
                return true;

            return false;
        }

        /// <summary>
        /// A zero mask on either side is rejected first; otherwise any shared bit gives true.
        /// </summary>
        public static bool Intersect(this Positions pos1, Positions pos2)
        {
            if (pos1 == 0 || pos2 == 0)
                return false;

            return (pos1 & pos2) > 0;
        }

        public static string GetDescription(this Positions pos)
        {
            string result = null;

            var early = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1;
            // The five seats are collapsed into one prefix only when all are present, which is
            // also why XOR clears exactly those bits.
            if ((pos & early) == early)
            {
                result = "UTG-MP1,";
                pos ^= early;
            }

            // Appends each remaining set bit's abbreviation with a trailing comma, highest index
            // first, before the text is passed to CutLastChar.
            for (int i = 9; i >= 0; i--)
            {
                if ((pos & ((Positions)(1 << i))) > 0)
                    result += ((Positions)(1 << i)).ToPosAbbr() + ",";
            }

            return result.CutLastChar();
        }

        /// <summary>
        /// A single flag returns the enum name and an empty mask returns null; otherwise runs of
        /// neighbouring bits become ranges.
        /// </summary>
        public static string ToStringRepresentation(this Positions positions)
        {
            List<Positions> list = EnumHelper.GetFlags(positions).ToList();

            if (list.Count == 1)
                return positions.ToString();

            if (list.Count == 0)
                return null;

            string result = null;
            // The run checks below treat the list as going from the highest flag down; last starts
            // the open run and first is the element that ends the loop.
            list.SortBy(x => -(int)x);

            var first = list.Last();
            var last = list.First();

            Positions prev = last;

            foreach (var cur in list.NotEqual(last))
            {
                // Integer division gives 2 only when cur is the bit just below prev, so cur
                // extends the run; e.g. 16/8 = 2 but 16/4 = 4.
                if ((int)prev / (int)cur == 2 && cur != first)
                {
                    prev = cur;
                    continue;
                }

                // A gap closes the run from last to prev and opens a new one at cur.
                if (cur != first)
                {
                    result += (result != null ? "," : "");
                    result += FormatRange(last, prev);
                    last = cur;
                    prev = cur;
                    continue;
                }

                // The final element joins the open run if adjacent; otherwise the run is closed
                // and cur is appended alone. Example with values 16, 8, 4, 1: 8 and 4 extend the
                // run from 16, and 1 follows separately after the range 16 to 4.
                result += result != null ? "," : "";
                if ((int)prev / (int)cur == 2)
                {
                    result += FormatRange(last, cur);
                    continue;
                }

                result += FormatRange(last, prev);
                result += "," + cur;
            }

            return result;
        }

        /// <summary>
        /// Equal ends give one name, two neighbouring bits (a/b == 2) are joined by a comma, and
        /// wider runs use a dash.
        /// </summary>
        private static string FormatRange(Positions a, Positions b)
        {
            return a != b ? a + ((int)a / (int)b == 2 ? "," : "-") + b : a.ToString();
        }

        /// <summary>
        /// Subtracts delta from the bit index and wraps by a single playersCount. Example: value 4
        /// has index 2; delta 3 with 6 players gives -1, wrapped to 5, so the result is 1 &lt;&lt;
        /// 5 = 32.
        /// </summary>
        public static Positions GetPositionShifted(this Positions pos, int delta, int playersCount)
        {
            var index = pos.GetPositionIndex() - delta;
            if (index < 0)
                index += playersCount;
            else if (index > playersCount - 1)
                index -= playersCount;

            return (Positions) (1 << index);
        }

        /// <summary>
        /// Log base 2 truncated to int, giving the bit index of a single-seat value.
        /// </summary>
        public static int GetPositionIndex(this Positions pos) => (int)Math.Log((int)pos, 2);

        public static Positions ParsePositionsRange(this string str)
        {
            throw new NotImplementedException();
        }
    }
}
