/*
 * Filter editor types: call, raise, check, bet and fold actions, each in a player and a villain
 * variant. Also an observer that a filter check notifies for every processed hand and for each
 * case or opportunity found, with the name of the hit player.
 */
using ZenreVex.Common;
using ZenreVex.Common.SearchDialog;
using ZenreVex.DataView.Reports;
using ZenreVex.Hud;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
#pragma warning disable 1591
namespace ZenreVex.FilterEditor
{
    using System;


    public enum FilterActionTypes
    {
        PlayerCalls, PlayerRaises, PlayerChecks, PlayerBets, PlayerFolds,
        VillainCalls, VillainRaises, VillainChecks, VillainBets, VillainFolds
    }

    public interface IFilterCheckObserver
    {
        void OnHandProcessed(Hand hand);
        void OnCaseFound(Hand hand, String hitedPlayer);
        void OnOpportunitiyFound(Hand hand, String hitedPlayer);
    }
}
#pragma warning restore 1591
