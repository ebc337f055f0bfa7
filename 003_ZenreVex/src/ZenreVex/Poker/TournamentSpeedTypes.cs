namespace ZenreVex.Poker
{
    /// <summary>
    /// Tournament speed; stored in 2 bits of TournamentInfo
    /// </summary>
    public enum TournamentSpeedTypes
    {
        Regular = 0,
        Turbo = 1,
        SuperTurbo = 2
    }
}
