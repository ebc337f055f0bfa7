/*
 * Links a nickname to hit filter ids. The constructor replaces the initialized empty list with the
 * caller's list, which may be null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZenreVex
{
    public class PlayersHitedFilters
    {
        public string Nickname;
        public List<int> HitedFilters = new List<int>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayersHitedFilters(string nickname, List<int> hitedFilters)
        {
            Nickname = nickname;
            HitedFilters = hitedFilters;
        }
    }
}
