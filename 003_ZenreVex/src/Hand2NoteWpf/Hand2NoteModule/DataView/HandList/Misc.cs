using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
#pragma warning disable 1591
namespace ZenreVex.DataView.HandList
{
    using ZenreVex.ContextMenu;
    using ZenreVex.View;
    using ZenreVex.DataModel;
    using ZenreVex.Model;

    using System.Windows;
    using ZenreVex.Common;

    using Common;
    using DataView.Filter;
    using ZenreVex.Common.IppoolCopy;
    using ZenreVex.DataView.HandList.DuplicatingLogics;
    using ZenreVex.DataView;
    public interface IFocusedPlayerProvider
    {
        NicknameRoom GetFocusedPlayer(Hand hand);
    }

    public interface IHandGroupProvider
    {
        FilterGroup GetGroup(Hand hand);
    }
}
#pragma warning restore 1591
