/*
 * Checks whether a player's statistics fall inside every requested filter range, and looks them up
 * in a shared cache when none are passed in.
 */
using System.Collections.Generic;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using ZenreVex.Model;

namespace ZenreVex
{
    public class ActionHitsRanges : IActionHitsStatRanges
    {
        public bool Hits(string nickname, List<FilterStatRange> statRanges, Rooms room, GameTypeOption gameTypeOption, PlayersStatisticsData psd)
        {
            if (statRanges.Count == 0)
                return true;

            // A null statistics object triggers a cache lookup keyed by nickname and room; if that
            // also yields null, the player cannot match.
            if (psd == null)
                psd = global::Common.Workflow.Get<PsdCache>().GetPsd(new NicknameRoom
                {
                    Nickname = nickname,
                    Room = room
                });

            if (psd == null)
                return false;

            foreach (FilterStatRange filterStatRange in statRanges)
            {
                StatData sd = psd.GetStatDataFull(filterStatRange.FilterId, gameTypeOption.Id);
                
                // A missing statistic counts as a miss, so one absent or out-of-range value
                // rejects the player.
                if(sd == null || !StatRangesHelper.HitsStatsRange(filterStatRange, sd.StatValue))
                    return false;
            }

            return true;
        }
    }
}
