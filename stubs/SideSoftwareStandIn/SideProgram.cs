// Stand-in for a side program that a room's tables are read by (StarsHelper, IPokerTools, WPNTools, MPNTools), which can't
// be had. It sends the program's dynamic HUD the messages of a table's hands over the named pipe that the program's
// DynamicMessagesReceiver listens on: a line per message, the side program's name, a tab, then the message's fields
// separated by char 31 (players by char 30, a player's fields by char 29), amounts in decimals as the side programs
// that are no captions send them. As PartyPoker's caption (PartyCaption) it sends a table's hand history, its line breaks
// as char 30.
using System;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;

namespace SideSoftwareStandIn
{
    public enum Act { Fold = 1, Call = 2, Raise = 4 }

    public class SideProgram : IDisposable
    {
        private const char UnitSeparator = (char)31;
        private const char RecordSeparator = (char)30;
        private const char GroupSeparator = (char)29;

        private readonly string _name;
        private readonly StreamWriter _writer;

        /// <param name="pipeName">The program's pipe ("calsalia.dynamic").</param>
        /// <param name="name">The side program's name, as the program's SideSoftware names it ("StarsHelper").</param>
        public SideProgram(string pipeName, string name)
        {
            _name = name;
            var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.Out);
            pipe.Connect(10000);
            _writer = new StreamWriter(pipe) { AutoFlush = true };
        }

        /// <summary>A hand starts on the table; each player: seat (from 0), nickname, stack, position (0 BB, 1 SB, 2 BTN, 3 CO, ...).</summary>
        public void StartHand(long gameNumber, long tableHwnd, double sb, double bb, int tableSize,
            params (int Seat, string Nickname, double Stack, int Position)[] players)
        {
            string seats = string.Join(RecordSeparator, players.Select(p => string.Join(GroupSeparator, p.Seat, p.Nickname, Number(p.Stack), p.Position, 1)));
            Send("StartHand", gameNumber, tableHwnd, Number(sb), Number(bb), Number(0), tableSize, seats);
        }

        public void Action(long gameNumber, string nickname, Act action, double amount)
        {
            Send("Action", gameNumber, nickname, (int)action, Number(amount));
        }

        /// <summary>PartyCaption's message: the table window's handle (hex) on a line of its own, then the hand history.</summary>
        public void HandHistory(long tableHwnd, string hh)
        {
            _writer.WriteLine(_name + "\t" + "HANDLE=" + tableHwnd.ToString("X") + RecordSeparator + hh.ReplaceLineEndings(RecordSeparator.ToString()));
        }

        private void Send(params object[] fields)
        {
            _writer.WriteLine(_name + "\t" + string.Join(UnitSeparator, fields));
        }

        private static string Number(double amount)
        {
            return amount.ToString(CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
            _writer.Dispose();
        }
    }
}
