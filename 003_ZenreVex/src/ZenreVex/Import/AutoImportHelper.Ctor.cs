using ZenreVex.Database;

namespace ZenreVex.Import
{
    public partial class AutoImportHelper
    {
        public AutoImportHelper(IRegHelper regHelper, PlayersBaseStatsRepository playersBaseStatsRepository)
        {
            this.regHelper = regHelper;
            this.playersBaseStatsRepository = playersBaseStatsRepository;
        }
    }
}
