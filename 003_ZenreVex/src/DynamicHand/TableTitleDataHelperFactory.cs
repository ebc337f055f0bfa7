/*
 * Maps a room to its table-title helper. Five rooms share static instances created once with the
 * class, while PokerStars gets a new RemoteTitleHelperPSSingle on each call; any other room throws
 * NotImplementedException.
 */
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public class TableTitleDataHelperFactory
    {
        /// <summary>
        /// Every caller for a room gets these same instances, so any state they hold is shared
        /// across all of that room's tables.
        /// </summary>
        private static readonly TableTitleDataHelperPAC _pac = new TableTitleDataHelperPAC();
        private static readonly TableTitleParserIPoker _ipoker = new TableTitleParserIPoker();
        private static readonly TableTitleDataParserWinamax _winamax = new TableTitleDataParserWinamax();
        private static readonly TableTitleDataHelperWPN _wpn = new TableTitleDataHelperWPN();
        private static readonly TableTitleDataHelperMPN _mpn = new TableTitleDataHelperMPN();

        public static ITableTitleDataHelper GeTableTitleDataHelper(Rooms room)
        {
            if (room == Rooms.PokerStars)
                return new RemoteTitleHelperPSSingle();
            else if (room == Rooms.Pacific)
                return _pac;
            else if (room == Rooms.IPoker)
                return _ipoker;
            else if (room == Rooms.Winamax)
                return _winamax;
            else if (room == Rooms.WinningPokerNetwork)
                return _wpn;
            else if (room == Rooms.Microgaming)
                return _mpn;
            else
                throw new System.NotImplementedException();
        }
    }
}
