/*
 * Builds a TableTitleData from a WPN table title. The name comes from the leading text, and
 * keyword matches set game and format flags.
 */
using System;
using System.Runtime.CompilerServices;
using ClientServerCommon;
using Common;
using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.Hud
{
    public class TableTitleDataHelperWPN : ITableTitleDataHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public TableTitleData GetData(string tableTitle)
        {
            var res = new TableTitleData { TableTitle = tableTitle };
            new StringReader(tableTitle)
                .ReadUntil('-', x => res.TableName = x.Trim())
                .On("Cap", r => res.IsCap = true)
                .On("Omaha", r => res.IsOmaha = true)
                .On("Fixed", r => res.IsLimit = true)
                .On("Pot Limit", r => res.IsPotLimit = true)
                .On("Table ", r => res.IsTourney = true);
            // Any title without "Omaha" counts as Hold'em.
            res.IsHoldem = !res.IsOmaha;

            return res;
        }
    }
}
