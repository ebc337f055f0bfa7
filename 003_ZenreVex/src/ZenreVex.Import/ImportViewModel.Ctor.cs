namespace ZenreVex.Import
{
    public partial class ImportViewModel
    {
        /// <summary>The Import tab: its commands, Stop allowed (BuildStatsAsync only holds it off while counting hands
        /// up to a date), and the states read from the database as after each import (empty, stats built).</summary>
        public ImportViewModel()
        {
            InitCommands();
            AllowStopCommand = true;
            ResetUiAfterImportOrBuildStats();
        }
    }
}
