/*
 * Merges each filter entry of one player's check data into the statistics object passed in.
 */
namespace ZenreVex.Import
{
    using DataModel;

    public class PlayerStatisticsDataHelper
    {
        public static void SaveCheckData(PlayersStatisticsData psd, PlayerCheckData playerCheckData)
        {
            FilterStatData filterStatData;
            foreach (var kvp in playerCheckData.FilterDatas)
            {
                // Looks up or creates the record from the filter key and that hand's game type id.
                filterStatData = psd.GetFilterStatDataOrCreate(kvp.Key, kvp.Value.Hand.GameTypeOption.Id);
                psd.UpdateFilterStat(filterStatData, kvp.Value);
            }
        }
    }
}
