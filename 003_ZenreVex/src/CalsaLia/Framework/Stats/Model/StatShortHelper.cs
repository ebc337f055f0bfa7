using System.Runtime.CompilerServices;
using CalsaLia.Framework.Stats;
using ZenreVex.Common;
using ZenreVex.Model.Filters;
using ZenreVex.Poker;
using ZenreVex.ViewModel.HandHistoryWindow;
using ZenreVex.ViewModel.StatisticsWindow;
using ProtoBuf;

namespace ZenreVex.Model
{
    public class PlayerColorMarker
    {
        public NicknameRoom Player;
        public ColorMarker ColorMarker;
    }
}
