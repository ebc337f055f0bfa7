namespace ZenreVex.Model
{
    public partial class FishRegOption
    {
        /// <summary>
        /// No condition on the stats (the HU game types: with MinHandsCount 0 everyone is a reg); the game types
        /// page edits the ranges.
        /// </summary>
        public FishRegOption()
        {
            VpipRange = Common.Range.ZeroToInf;
            PfrRange = Common.Range.ZeroToInf;
            VpipPfrDifference = Common.Range.ZeroToInf;
            LimpRange = Common.Range.ZeroToInf;
        }
    }
}
