/*
 * Maps a hand stage to a label, treating Preflop as the only distinct stage. Every other value
 * becomes "Postflop", including values that are not listed, so this method never throws.
 */
namespace ZenreVex.Poker
{
    public static class HandStageExtensions
    {
        public static string ToAbbr(this HandStage stage)
        {
            switch (stage)
            {
                case HandStage.Preflop:
                    return "Preflop";
                case HandStage.Flop:
                case HandStage.Turn:
                case HandStage.River:
                case HandStage.Showdown:
                default:
                    return "Postflop";
            }
        }
    }
}
