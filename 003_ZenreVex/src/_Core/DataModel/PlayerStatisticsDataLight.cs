using ZenreVex.Poker;
using ZenreVex.StatCalculation;
using ProtoBuf;
using ZenreVex.DataView;
using ZenreVex.StatCalculation.StatisticCalculations;
using ZenreVex.Store;
using ZenreVex.Common;
using PropertyChanged;

namespace ZenreVex.DataModel
{
    public class PlayerStatisticsDataLight : IGetCharacterticString
    {
        public string Nickname { get; set; }
        public Rooms Room { get; set; }
        public int Hands { get; set; }

        public string GetCharString(object obj)
        {
            return Nickname;
        }
    }
}
