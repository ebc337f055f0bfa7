/*
 * Works out which badges a player has earned in one game type. It looks up the player's statistics
 * for that game type, evaluates every badge that has a statistical expression against them, and
 * collects the ids of the badges whose expression comes out true.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class BadgesLoader : IItemLoader<PlayerGameTypeId, System.Collections.Generic.List<int>>
    {
        private static PsdCache _psdCache = Workflow.Get<PsdCache>();
        private static Repository<Badge> _repository = Workflow.Get<Repository<Badge>>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<int> LoadItem(PlayerGameTypeId player)
        {
            // Either lookup can yield null: the player may have no cached data, or no data for
            // this game type.
            GameTypeStatData psd = _psdCache.GetPsd(player.Player)?.GetGameTypeDataFull(player.GameTypeId);
            var res = new System.Collections.Generic.List<int>();
            if (psd == null)
            {
                // With no statistics there is nothing to evaluate, so the caller gets an empty
                // list rather than null.
                return res;
            }
            foreach (Badge badge in _repository.ListObjects.Where(x => x.StatisticalExpression?.Value != null))
            {
                try
                {
                    object evaluateResult = ExpressionHelper.Evaluate(badge.StatisticalExpression, psd);

                    // Only a boolean true earns the badge; false, null or a non-boolean result
                    // such as a number is skipped.
                    if (evaluateResult is bool boolR && boolR)
                    {
                        res.Add(badge.Id);
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }
            return res;
        }
    }
}
