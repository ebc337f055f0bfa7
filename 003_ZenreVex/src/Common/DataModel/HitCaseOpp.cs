namespace ZenreVex.DataModel
{
    public class HitCaseOpp
    {
        public bool Hit;
        public bool Case;
        public bool Opp;
    }
}
