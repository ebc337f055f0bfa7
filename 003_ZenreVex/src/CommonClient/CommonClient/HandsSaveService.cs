/*
 * Appends the hand-history text of each hand to a per-table file under an output directory,
 * optionally nested in year\month\day folders, and returns how many hands were handled. The whole
 * pass runs under an instance lock, so concurrent calls on one service do not interleave writes.
 * Duplicates are screened within the call by game number, and against the existing content of
 * files that were already there before the call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using Gurock.SmartInspect;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;


namespace ZenreVex.Common
{
    public class HandsSaveService
    {
        private readonly object lockObject = new object();

        public int SaveHands(IEnumerable<Hand> hands, string dirOut, CancellationToken cancellationToken, bool groupByFolders = true)
        {
            int count = 0;

            // The Where filter reads this set lazily during enumeration, so a repeated game number
            // later in the input is skipped once the first copy has been added.
            HashSet<long> handsSaved = new HashSet<long>();
            // Files created in this call hold only this call's hands, which are already
            // deduplicated, so their contents need not be re-read.
            HashSet<string> newFilesCreated = new HashSet<string>();

            lock (lockObject)
            {
                DirectoryHelper.CreateIfNotExists(dirOut);

                foreach (Hand hand in hands.Where(x => x != null && !handsSaved.Contains(x.GameNumber)))
                {
                    // An early stop returns the count of hands processed so far.
                    if (cancellationToken.IsCancellationRequested)
                        break;

                    if (ApplicationHelper.IsShuttingDown)
                        break;

                    try
                    {
                        string name = FileHelper.ReplaceRestrictedCharsInFileName(hand.TableName + (hand.Room == Rooms.IPoker ? ".xml" : ".txt"));
                        // The date folder name starts and ends with a backslash, so it joins
                        // dirOut without an extra separator; month and day are not zero-padded.
                        string outPath = groupByFolders ? dirOut + GetDateFolderName(hand) + name : dirOut + "\\" + name;

                        if (FileHelper.CreateIfNotExists(outPath))
                        {
                            newFilesCreated.Add(outPath);
                            // Each hand is prefixed with two newlines, including the first hand in
                            // a new file.
                            File.AppendAllText(outPath, Environment.NewLine + Environment.NewLine + hand.HH);
                        }
                        else
                        {
                            // For a file that already existed, the hand is appended only if its
                            // game number text is not found anywhere in the file (a substring
                            // match over the whole file).
                            if (newFilesCreated.Contains(outPath) || !File.ReadAllText(outPath).Contains(hand.GameNumber.ToString()))
                                File.AppendAllText(outPath, Environment.NewLine + Environment.NewLine + hand.HH);
                        }

                        handsSaved.Add(hand.GameNumber);
                        // Counted even when the hand was already present in the file, so the
                        // result is hands handled, not hands appended.
                        count++;
                    }
                    catch (IOException x)
                    {
                        // The hand is neither counted nor marked as saved; exceptions other than
                        // IOException propagate and release the lock.
                        LogSessions.Main.LogExceptionUnique("in HandsSaveService.SaveHands", x, null, Level.Warning);
                    }
                }

                return count;
            }
        }

        private string GetDateFolderName(Hand hand)
        {
            return string.Format("\\{0}\\{1}\\{2}\\", hand.DatePlayed.Year, hand.DatePlayed.Month, hand.DatePlayed.Day);
        }
    }
}
