/*
 * Hand-list contracts: one picks the player to focus on for a given hand, the other maps a hand to
 * its filter group.
 */
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
#pragma warning disable 1591
namespace ZenreVex.DataView.HandList
{
    using ZenreVex.DataModel;
    using ZenreVex.Model;

    using System.Windows;
    using ZenreVex.Common;

    using Common;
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
