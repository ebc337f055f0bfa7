using System.Linq;

namespace ConvertFrom2_0Lib.Old
{
    public partial class ConfigBetSizing
    {
        public bool Equals(ConfigBetSizing other)
        {
            return other != null && this.BetSizingOptions.SequenceEqual(other.BetSizingOptions)
                   && this.DoNotCalculateBetSizingStats == other.DoNotCalculateBetSizingStats;
        }
    }
}
