namespace ZenreVex.Hud
{
    public enum SideSoftware
    {
        StarsHelper, PartyCaption, IPokerTools, PacificCaption, PacificCaption2, FullTiltCaption,
        SessionLord, StarsCaption, WPNTools, MPNTools, TableOptimizer
    }
}
