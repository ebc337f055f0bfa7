// Runs the stand-in side program (see SideProgram.cs): it sends the running program a hand's start and preflop actions
// for a table, or as PartyCaption a PartyPoker hand history from a file.
using System;
using System.IO;

namespace SideSoftwareStandIn
{
    public static class Program
    {
        /// <summary>
        /// Usage: SideSoftwareStandIn SIDESOFTWARE TABLEHWND [HERO]: the side program's name (StarsHelper, IPokerTools,
        /// WPNTools, MPNTools), the table window's handle in decimal, the hero's nickname.
        /// Or: SideSoftwareStandIn PartyCaption TABLEHWND HHFILE: PartyPoker's caption sends the file's hand history.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2 || !long.TryParse(args[1], out long tableHwnd))
            {
                Console.Error.WriteLine("usage: SideSoftwareStandIn SIDESOFTWARE TABLEHWND [HERO], or PartyCaption TABLEHWND HHFILE");
                return 2;
            }

            if (args[0] == "PartyCaption")
            {
                using (var party = new SideProgram("calsalia.dynamic", args[0]))
                    party.HandHistory(tableHwnd, File.ReadAllText(args[2]));
                return 0;
            }

            string hero = args.Length > 2 ? args[2] : "Hero";
            long gameNumber = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            using (var side = new SideProgram("calsalia.dynamic", args[0]))
            {
                side.StartHand(gameNumber, tableHwnd, 0.01, 0.02, 6, (0, "Villain1", 2.5, 1), (1, "Villain2", 1.8, 0), (2, hero, 2, 2));
                side.Action(gameNumber, hero, Act.Raise, 0.06);
                side.Action(gameNumber, "Villain1", Act.Fold, 0);
                side.Action(gameNumber, "Villain2", Act.Call, 0.06);
            }

            return 0;
        }
    }
}
