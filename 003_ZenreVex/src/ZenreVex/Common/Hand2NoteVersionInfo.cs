/*
 * Holds a four-part dotted version number. Parse fills the four fields in order from text, and
 * IsHigherOrEqual compares them against a given version, most significant part first.
 */
using System;

namespace ZenreVex.Common
{
    public class Hand2NoteVersionInfo
    {
        public int FirstVersionNumber;

        public int SecondVersionNumber;

        public int ThirdVersionNumber;

        public int FourthVersionNumber;

        public static Hand2NoteVersionInfo Parse(string str)
        {
            // The text needs at least four dot-separated parts. Fewer throws
            // IndexOutOfRangeException, extra parts are ignored, and a non-numeric part throws
            // FormatException.
            var items = str.Split('.');
            return new Hand2NoteVersionInfo
            {
                FirstVersionNumber = Convert.ToInt32(items[0]),
                SecondVersionNumber = Convert.ToInt32(items[1]),
                ThirdVersionNumber = Convert.ToInt32(items[2]),
                FourthVersionNumber = Convert.ToInt32(items[3])
            };
        }

        public bool IsHigherOrEqual(int first, int second, int third, int forth)
        {
            if (FirstVersionNumber != first)
                return FirstVersionNumber > first;
            if (SecondVersionNumber != second)
                return SecondVersionNumber > second;
            if (ThirdVersionNumber != third)
                return ThirdVersionNumber > third;
            return FourthVersionNumber >= forth;
        }

        public override string ToString()
        {
            return $"{FirstVersionNumber}.{SecondVersionNumber}.{ThirdVersionNumber}.{FourthVersionNumber}";
        }
    }
}
