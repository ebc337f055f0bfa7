/*
 * Locates the window of the table a hand was played at by matching window titles with
 * IsTableMatch. Each search first tries the room's own window class and then widens per room.
 * Pacific and iPoker also try the Qt window class, and Winning Poker Network tries any class. When
 * hands from converted histories are enabled, every room finally falls back to a search over any
 * class.
 */
using System;
using System.Windows;
using Common;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public class FindTableHelper : IFindTable
    {
        public nint FindTable(Hand hand)
        {
            if (hand.Room == Rooms.Pacific)
            {
                var pacHandle = WinApiHelper.FindTablePacific(x => IsTableMatch(hand.TableName, hand.Room, x), hand.Room.GetClassName());

                if (pacHandle == IntPtr.Zero)
                    pacHandle = WinApiHelper.FindTablePacific(x => IsTableMatch(hand.TableName, hand.Room, x), "Qt5QWindowIcon");

                if (ConfigHudGeneral.I.EnableHudBasedOnConvertedHh && pacHandle == IntPtr.Zero)
                    pacHandle = WinApiHelper.FindTable(x => IsTableMatch(hand.TableName, hand.Room, x));

                return pacHandle;
            }

            var tableHandle = WinApiHelper.FindTable(x => IsTableMatch(hand.TableName, hand.Room, x), hand.Room.GetClassName());

            if (tableHandle != IntPtr.Zero)
                return tableHandle;

            if (hand.Room == Rooms.WinningPokerNetwork)
            {
                tableHandle = WinApiHelper.FindTable(x => IsTableMatch(hand.TableName, hand.Room, x));
            }

            if (hand.Room == Rooms.IPoker)
            {
                tableHandle = WinApiHelper.FindTable(x => IsTableMatch(hand.TableName, hand.Room, x), "Qt5QWindowIcon");
            }

            if (ConfigHudGeneral.I.EnableHudBasedOnConvertedHh && tableHandle == IntPtr.Zero)
            {
                return WinApiHelper.FindTable(x => IsTableMatch(hand.TableName, hand.Room, x));
            }

            return tableHandle;
        }

        public bool IsTableMatch(string tableName, Rooms room, string tableTitle)
        {
            // Only the first occurrence of the name is checked, case-sensitively; PokerStars
            // titles are accepted on containment alone.
            var id = tableTitle.IndexOf(tableName, StringComparison.Ordinal);
            if (id == -1)
                return false;

            if (room == Rooms.PokerStars)
                return true;

            var sr = new StringReader(tableTitle);
            sr.SkipTo(id + tableName.Length);

            // A number right after the name rejects the match, e.g. name "Table 1" inside title
            // "Table 12".
            if (sr.ReadIntFromCurrent(true) != null)
                return false;

            if (tableName.EndsWithInteger())
                return true;

            // The reader is rebuilt because the read above may have moved it. A space then a
            // number below 100 rejects the match, so name "Alpha" fails on title "Alpha 5" but
            // passes on "Alpha 250".
            sr = new StringReader(tableTitle).SkipTo(id + tableName.Length);

            if (sr.Current == ' ')
            {
                var number = sr.Skip(1).ReadIntFromCurrent(true);

                if (number != null && number.Value < 100)
                    return false;
            }

            return true;
        }

    }
}
