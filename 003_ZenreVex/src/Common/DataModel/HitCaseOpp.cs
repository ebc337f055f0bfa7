/*
 * Carries three public boolean flags, each false until a caller sets it.
 */
namespace ZenreVex.DataModel
{
    public partial class HitCaseOpp
    {
        public bool Hit;
        public bool Case;
        public bool Opp;
    }
}
