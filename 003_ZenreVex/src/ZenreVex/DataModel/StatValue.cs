/*
 * Holds a stat's display string, optional number, and case and opportunity counts.
 */
namespace ZenreVex.DataModel
{
    public class StatValue
    {
        public string ValueString;

        public double? Value;

        public int Cases;

        public int Opps;
    }
}
