using System.Linq;

namespace ZenreVex.Import
{
    public partial class ImportViewModel
    {
        /// <summary>The Import tab: its commands, Stop allowed (BuildStatsAsync only holds it off while counting hands
        /// up to a date), the import periods with the configured one chosen, and the states read from the database as
        /// after each import (empty, stats built).</summary>
        public ImportViewModel()
        {
            InitCommands();
            AllowStopCommand = true;
            // index = the months imported (ConfigImport.LastMonthsToImport), 0 for all
            AvailableImportPeriods = new[] { ZenreVex.Properties.Common.AllTime }.Concat(Enumerable.Range(1, 12)
                .Select(x => $"{x} {(x == 1 ? ZenreVex.Properties.Common.Month : ZenreVex.Properties.Common.Months)}")).ToList();
            importPeriod = AvailableImportPeriods[ConfigImport.I.LastMonthsToImport];
            ResetUiAfterImportOrBuildStats();
        }
    }
}
