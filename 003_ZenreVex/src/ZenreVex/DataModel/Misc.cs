/*
 * Declares three contracts: turning an object into a string, a settable set of NicknameRoom
 * players, and building a StatValue from a filter id, stat data, player statistics and game type.
 */
#pragma warning disable 1591
namespace ZenreVex.DataModel
{
    using System;
    using System.Collections.Generic;

    using ZenreVex.ParseAndProcess;
    using ZenreVex.Model;
    using ZenreVex.Poker;
    using ZenreVex.PopupHudEditor;
    

    public interface IGetCharacterticString
    {
        String GetCharString(Object obj);
    }

    public interface IAlias
    {
        IEnumerable<NicknameRoom> Players { get; set; }
    }

    public interface IStatValueBuilder
    {
        StatValue BuildStat(int fiterId, StatData statData, PlayersStatisticsData psd, GameType gameType);
    }
}
#pragma warning restore 1591
