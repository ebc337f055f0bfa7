using System;
using System.Collections;

namespace Common
{
    public static class ReplayerNumberExtensions
    {
        /// <summary>The absolute value (chips moved back and forth are shown without their sign).</summary>
        public static double Abs(this double value)
        {
            return Math.Abs(value);
        }

        /// <summary>The flags as a bit mask (a preflop range's 169 hands).</summary>
        public static BitArray ToBitArray(this bool[] values)
        {
            return new BitArray(values);
        }
    }
}
