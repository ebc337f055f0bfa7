/*
 * Represents a closed numeric interval from Left to Right, where either end may be infinite, with
 * tolerance-aware tests for containment, intersection and equality. Both bounds are protobuf
 * members marked required. Multiple and Divide change the instance in place, so Clone or the
 * factory properties, which build a new object on each call, keep a shared Range from being
 * altered. Parse and Equals(string) use a comma-separated text form, while ToString writes a
 * semicolon-separated one with infinity signs.
 */
using System;
using System.Globalization;
using Common;

namespace ZenreVex.Common
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public partial class Range : IEquatable<Range>, IEquatable<string>
    {
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public double Left { get; set; }

        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public double Right { get; set; }

        /// <summary>
        /// These are single shared objects set in the static constructor. Unlike ZeroToInf and
        /// ZeroTo100 they are the same object on every read, so scaling one changes it for every
        /// user.
        /// </summary>
        public static Range ZeroToInfInstance;

        public static Range ZeroTo100Instance;

        public Range()
        {
        }

        public Range(double left)
            : this(left, double.PositiveInfinity)
        {
        }

        public double Width => Right - Left;

        public static Range ZeroToInf => new Range(0, double.PositiveInfinity);

        public static Range InfToInf => new Range(double.NegativeInfinity, double.PositiveInfinity);

        public static Range ZeroTo100 => new Range(0, 100);

        public bool Contains(double x, double tolerance = 0)
        {
            // Both bounds are inclusive and the tolerance widens both sides. E.g. [0, 10] with
            // tolerance 0.5 contains 10.4 but not 10.6.
            return Left - tolerance <= x && x <= Right + tolerance;
        }

        public bool Contains(Range range, double tolerance = 0)
        {
            return Contains(range.Left, tolerance) && Contains(range.Right, tolerance);
        }

        public bool Intersect(Range other, double tolerance = 0)
        {
            return Left.IsRangesIntersect(Right, other.Left, other.Right, tolerance);
        }

        public bool IsZeroToInf => Math.Abs(Left) < 0.00001 && double.IsPositiveInfinity(Right);

        public bool IsFrom2To10 => Left.IsAlmostEqual(2, 1e-6) && Right.IsAlmostEqual(10, 1e-6);

        public bool IsFrom0To100 => Left.IsAlmostEqual(0, 1e-6) && Right.IsAlmostEqual(100, 1e-6);

        public bool IsInfToInf => double.IsNegativeInfinity(Left) && double.IsPositiveInfinity(Right);

        /// <summary>
        /// Check, if current interval overlaps interval <see cref="other"/>
        /// Tolerance can be negative.
        /// </summary>
        public bool Overlaps(Range other, double tolarance = 0)
        {
            // Despite the name, this is a containment test: it is true only when the widened
            // current range covers all of other. E.g. [0, 10] with tolerance -1 becomes [1, 9],
            // which no longer covers [0, 5].
            var left = Left - tolarance;
            var right = Right + tolarance;
            return left <= other.Left && right >= other.Right;
        }

        public double AbsDistanceTo(double value)
        {
            // E.g. [2, 5] gives 0 for 3, and min(5, 2) = 2 for 7.
            if (Contains(value))
                return 0;
            return Math.Min(Math.Abs(Left - value), Math.Abs(Right - value));
        }

        public bool IsOverlappedBy(Range other, double tolerance = 0)
        {
            return other.Overlaps(this, tolerance);
        }

        public bool Equals(double left, double right)
        {
            return Left.IsAlmostEqual(left, 1e-6) && Right.IsAlmostEqual(right, 1e-6);
        }

        public bool Equals(Range other)
        {
            // Each bound matches within 0.0001, or when both are the same infinity. Infinities
            // need their own check because infinity minus infinity is NaN, which fails the
            // comparison.
            if (!(Math.Abs(other.Left - Left) < 0.0001)
                && !(double.IsNegativeInfinity(other.Left) && double.IsNegativeInfinity(Left)))
            {
                return false;
            }
            if (Math.Abs(other.Right - Right) < 0.0001)
            {
                return true;
            }
            return double.IsPositiveInfinity(other.Right) && double.IsPositiveInfinity(Right);
        }

        public override bool Equals(object obj)
        {
            return obj is Range && (this as Range).Equals(obj as Range);
        }

        public Range Multiple(double k)
        {
            // This changes this instance and returns it for chaining, and each scaled bound is
            // passed through Rounded(8).
            Left = (Left * k).Rounded(8);
            Right = (Right * k).Rounded(8);
            return this;
        }

        public Range Divide(double k)
        {
            return Multiple(1 / k);
        }

        public Range Clone()
        {
            return new Range { Left = Left, Right = Right };
        }

        public string GetDescription(string valueName, int pointNumbers = 2)
        {
            // An upper-unbounded range is written as a single lower bound, e.g. "x ≥ 2". Otherwise
            // both ends are shown as a double inequality.
            return double.IsPositiveInfinity(Right) ? 
                $"{valueName} ≥ {Left.Rounded(pointNumbers)}" :
                $"{DoubleExtensions.ToStringOrInfinityChar(Left, pointNumbers)} ≤ {valueName} ≤ {DoubleExtensions.ToStringOrInfinityChar(Right, pointNumbers)}";
        }

        public static Range Parse(string rangeString)
        {
            rangeString = rangeString.Remove("[").Remove("]");
            // The text is split on commas and the first two pieces are trimmed and parsed with the
            // invariant culture, so bounds must use a decimal point. E.g. "1.5, 3" yields Left 1.5
            // and Right 3.
            double a = double.Parse(rangeString.Split(',')[0].Trim(), CultureInfo.InvariantCulture);
            double b = double.Parse(rangeString.Split(',')[1].Trim(), CultureInfo.InvariantCulture);
            return new Range(a, b);
        }

        public bool Equals(string other)
        {
            // Accepts four spellings, with or without square brackets and with or without a space
            // after the comma, each built from ToInvariantString of both bounds.
            return other == $"{Left.ToInvariantString()}, {Right.ToInvariantString()}"
                || other == $"[{Left.ToInvariantString()},{Right.ToInvariantString()}]"
                || other == $"[{Left.ToInvariantString()}, {Right.ToInvariantString()}]"
                || other == $"{Left.ToInvariantString()},{Right.ToInvariantString()}";
        }

        public override string ToString()
        {
            // Infinite ends print as -∞ and ∞, and finite ones use the invariant culture, e.g. [0;
            // ∞].
            return $"[{(double.IsNegativeInfinity(Left) ? "-∞" : Left.ToString(CultureInfo.InvariantCulture))}; {(double.IsPositiveInfinity(Right) ? "∞" : Right.ToString(CultureInfo.InvariantCulture))}]";
        }

        public string ToStringRounded()
        {
            return $"[{(double.IsNegativeInfinity(Left) ? "-∞" : Left.RoundDeviation().ToString(CultureInfo.InvariantCulture))}; {(double.IsPositiveInfinity(Right) ? "∞" : Right.RoundDeviation().ToString(CultureInfo.InvariantCulture))}]";
        }

        static Range()
        {
            ZeroToInfInstance = new Range(0, double.PositiveInfinity);
            ZeroTo100Instance = new Range(0, 100);
        }
    }
}
