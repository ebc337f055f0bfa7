using System.Runtime.CompilerServices;
using ZenreVex.Poker;
using ZenreVex.ViewModel.HandHistoryWindow;
using ZenreVex.ViewModel.StatisticsWindow;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.Tab;
using ZenreVex.Enums;
using ZenreVex.Model.Filters;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class NotesIconCellContent : ProtoObject
    {
    }
}
