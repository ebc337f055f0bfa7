/*
 * IRegHelper whose IsReg returns false for every nickname, room and game type.
 */
using ZenreVex.Database;

namespace ZenreVex.DataView
{
    public class RegHelper_EveryoneFish : IRegHelper
    {
        public bool IsReg(string nickname, Poker.Rooms room, Model.GameTypeOption gameType)
        {
            return false;
        }
    }
}
