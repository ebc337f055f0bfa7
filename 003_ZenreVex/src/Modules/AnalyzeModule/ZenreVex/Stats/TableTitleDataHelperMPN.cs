/*
 * Builds a TableTitleData from an MPN table title: keyword matches set game and format flags, then
 * the table name is cut out at '-' separators, by a different rule for tourney and cash tables.
 */
using System;
using System.Runtime.CompilerServices;
using ClientServerCommon;
using Common;
using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.Hud
{
    public class TableTitleDataHelperMPN : ITableTitleDataHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public TableTitleData GetData(string tableTitle)
        {
            var res = new TableTitleData { TableTitle = tableTitle };
            new StringReader(tableTitle)
                .On("Cap", r => res.IsCap = true)
                .On("Omaha", r => res.IsOmaha = true)
                .On("Fixed", r => res.IsLimit = true)
                .On("Pot Limit", r => res.IsPotLimit = true)
                .On("Table ", r => res.IsTourney = true)
                .On("Blaze", r => res.IsZoom = true);
            res.IsHoldem = !res.IsOmaha;
            // Cash names sit between the last two '-'. In "Cap - Oak - 1/2" the last '-' is at 10,
            // the backward search from 9 finds 4, and reading stops at the next '-', giving "Oak".
            res.TableName = res.IsTourney
                ? tableTitle.FromLastToEnd("-").Trim()
                : new StringReader(tableTitle)
                    .SkipTo(tableTitle.LastIndexOf('-', tableTitle.LastIndexOf('-') - 1)).Skip(1)
                    .ReadUntil('-') // get table name
                    .Trim();

            return res;
        }
    }
}
