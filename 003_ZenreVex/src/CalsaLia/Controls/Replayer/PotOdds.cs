/*
 * Holds pot odds as a numerator and denominator and reports them as a percentage. ReduceFraction
 * rescales the pair in place to the form 1 to x.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.Replayer
{
    public partial class PotOdds
    {
        private double _numerator;
        private double _denominator;

        public double Numerator { [MethodImpl(MethodImplOptions.NoInlining)] get => _numerator; [MethodImpl(MethodImplOptions.NoInlining)] set => _numerator = value; }
        public double Denominator { [MethodImpl(MethodImplOptions.NoInlining)] get => _denominator; [MethodImpl(MethodImplOptions.NoInlining)] set => _denominator = value; }

        public double ValueInPercents { [MethodImpl(MethodImplOptions.NoInlining)] get => Numerator / Denominator * 100D; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PotOdds ReduceFraction()
        {
            // With 3/12, the denominator becomes 12/3 = 4 and the numerator becomes 1, so the
            // ratio reads 1/4 and the percentage stays 25.
            Denominator /= Numerator;
            Numerator = 1;

            return this;
        }
    }
}
