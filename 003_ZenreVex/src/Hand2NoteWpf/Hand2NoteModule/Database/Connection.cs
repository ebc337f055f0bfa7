/*
 * Database-layer enums and contracts. They cover the supported database types as bit flags,
 * duplicate-hand checks, marked hands and per-player statistics. They also cover reg and
 * color-marker lookups, side-tracker hand reading over a PostgreSQL connection, and the database
 * selection dialog with an optional filter.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataView.Controls;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.DataModel;
using ZenreVex.Hud;
using ZenreVex.Model;
using ZenreVex.DataView;
using ZenreVex.Import;
using ZenreVex.DataView.Reports;
using Npgsql;
using Common;
using ZenreVex.DataView.HandList;
using ClientServerCommon;
using ZenreVex.Common.UndoRedo.Zenmenia;
using Gurock.SmartInspect;

#pragma warning disable 1591
namespace ZenreVex.Database
{
    /// <summary>
    /// Each value is a distinct power of two, so types combine with bitwise OR. For example, HM2 |
    /// PT4 is 6, and a mask such as allowedDatabaseTypes can allow several types at once.
    /// </summary>
    [Flags]
    public enum DatabaseTypes { HM1 = 1, HM2 = 2, PT4 = 4, TELVAREL2 = 8, TELVAREL3 = 16 };

    /// <summary>
    /// A hand is identified by its short room id and its long game number. The interface also
    /// offers a way to cancel the running command and to clear a cache.
    /// </summary>
    public interface ICheckDuplicates
    {
        bool DoesHandsExistsInDb(short roomId, long gamenumber);
        void CancelCommand();
        void ClearCache();
    }

    public interface IMarkedHandsProvider
    {
        IEnumerable<Hand> GetMarkedHands();
        void Unmark(Hand hand);
        void Mark(Hand hand);
        bool IsHandMarked(Hand hand);
    }
}

namespace ZenreVex.Database
{
    public interface IPlayerStatisticsDataProvider
    {
        PlayersStatisticsData GetPsd(NicknameRoom player);
    }
}

namespace ZenreVex.Database
{
    public interface IDatabaseFilter
    {
        bool HitsFilter(ServerConnection sc, String databaseName);
    }
}
namespace ZenreVex.Database
{
    public interface IRegHelper
    {
        bool IsReg(String nickname, Rooms room, GameTypeOption gameTypeOption);
    }

    /// <summary>
    /// GetMarker takes a game type used to check reg status and returns a ColorMarkerResult.
    /// GetMarkerSetByUser returns only the ColorMarker the user assigned.
    /// </summary>
    public interface IColorMarkersProvider
    {
        void SetMarker(NicknameRoom player, ColorMarker marker);
        ColorMarkerResult GetMarker(NicknameRoom player, GameTypeOption gametypeToCheckReg);
        ColorMarker GetMarkerSetByUser(NicknameRoom player);
    }
}

namespace ZenreVex.Database
{
    /// <summary>
    /// Reads hands as strings: new hands only, all hands, or all hands bounded by minDatePlayed.
    /// VerifyDatabaseType inspects a given Npgsql connection.
    /// </summary>
    public interface ISideTrackerService
    {
        IEnumerable<String> GetNewHands();
        IEnumerable<String> GetAllHands();
        IEnumerable<String> GetAllHands(DateTime minDatePlayed);
        bool VerifyDatabaseType(Npgsql.NpgsqlConnection conn);
    }

    public enum SideTrackers
    {
        HM1, HM2, PT3, PT4
    }
}

namespace ZenreVex.Database
{
    public interface IDatabaseDialogService
    {
        /// <summary>
        /// The allowed types are passed as a DatabaseTypes flag mask. iDatabaseFilter defaults to
        /// null, so callers that omit it pass no filter.
        /// </summary>
        DatabaseDialogResult ShowDialog(
            ServerConnection initialServerConnection,
            DatabaseTypes allowedDatabaseTypes,
            String initialDatabase,
            bool isStartupDialog,
            bool allowCreateDatabse,
            IDatabaseFilter iDatabaseFilter = null);
    }
}
