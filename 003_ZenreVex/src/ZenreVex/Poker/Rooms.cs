using ZenreVex.Common;
using ZenreVex.Hud;

namespace ZenreVex.Poker
{
    /// <summary>
    /// Poker rooms. Each room has a unique abbreviation (used in notes file names and in the
    /// "ABBR_table" names of converted hand histories, see RoomsHelper.RoomFromAbbreviation).
    /// Stored as a number in the database and in 7 bits of TournamentInfo (0 is "not set").
    /// </summary>
    public enum Rooms
    {
        [Name("Unrecognized"), Abbreviation("UNR")]
        Unrecognized = 0,

        [Name("PokerStars"), Abbreviation("PS"), ClassName("PokerStarsTableFrameClass"), Supported,
         SideSoftware(SideSoftware.StarsHelper, SideSoftware.StarsCaption)]
        PokerStars = 1,

        [Name("Pacific (888)"), Abbreviation("888"), Supported,
         SideSoftware(SideSoftware.PacificCaption, SideSoftware.PacificCaption2)]
        Pacific = 2,

        [Name("PartyPoker"), Abbreviation("PP"), Supported, SideSoftware(SideSoftware.PartyCaption)]
        PartyPoker = 3,

        [Name("iPoker"), Abbreviation("IPN"), Supported, SideSoftware(SideSoftware.IPokerTools)]
        IPoker = 4,

        [Name("Winamax"), Abbreviation("WMX"), Supported]
        Winamax = 5,

        [Name("Winning Poker Network"), Abbreviation("WPN"), Supported, SideSoftware(SideSoftware.WPNTools)]
        WinningPokerNetwork = 6,

        [Name("Microgaming"), Abbreviation("MPN"), HhConverters(HhConverters.PlanetConverter, HhConverters.KingsConverter),
         SideSoftware(SideSoftware.MPNTools)]
        Microgaming = 7
    }
}
