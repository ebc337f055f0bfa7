namespace ZenreVex.Poker
{
    /// <summary>
    /// Third-party programs converting hand histories of unsupported rooms into a supported format
    /// </summary>
    public enum HhConverters
    {
        [ZenreVex.Common.Name("Planet converter")]
        PlanetConverter,

        [ZenreVex.Common.Name("Kings converter")]
        KingsConverter
    }
}
