namespace Common
{
    public static class RangeIntersection
    {
        /// <summary>
        /// Whether [left1, right1] and [left2, right2] share a point (their ends may be apart by <paramref name="tolerance"/>).
        /// </summary>
        public static bool IsRangesIntersect(this double left1, double right1, double left2, double right2, double tolerance = 0)
        {
            return left1 <= right2 + tolerance && left2 <= right1 + tolerance;
        }
    }
}
