/*
 * Builds a TableTitleData from a Winamax table title. It reads the name first, then sets the Omaha
 * and tournament flags from keywords.
 */
using System;
using System.Runtime.CompilerServices;
using ClientServerCommon;
using Common;
using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.Hud
{
    public class TableTitleDataParserWinamax : ITableTitleDataHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public TableTitleData GetData(string tableTitle)
        {
            var res = new TableTitleData { TableTitle = tableTitle };
            new StringReader(tableTitle)
                .ReadUntil('/', x => res.TableName = x.Trim())
                .On("Omaha", r => res.IsOmaha = true)
                .On("Tournament", x => res.IsTourney = true);

            return res;
        }
    }
}
