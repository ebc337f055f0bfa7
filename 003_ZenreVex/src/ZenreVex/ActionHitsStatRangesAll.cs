/*
 * Stands in as an IActionHitsStatRanges that accepts every player unconditionally, so any
 * stat-range filtering passes regardless of its arguments.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;

using Common;

namespace ZenreVex
{
        public class ActionHitsStatRangesAll : IActionHitsStatRanges
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            public bool Hits(string nickname, List<FilterStatRange> fliterStatRanges, Rooms room, GameTypeOption gametypeOption, PlayersStatisticsData psd)
            {
                // None of the arguments are read, so empty or null range lists also pass.
                return true;
            }
        }
}
