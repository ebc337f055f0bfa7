namespace ZenreVex.DataModel
{
    public partial class HitCaseOpp
    {
        public HitCaseOpp()
        {
        }

        public HitCaseOpp(bool hit, bool @case, bool opp)
        {
            Hit = hit;
            Case = @case;
            Opp = opp;
        }
    }
}
