/*
 * Keeps user-marked hands as text files named by game number, in one folder per room under
 * MarkedHandsDir. It mirrors the marked game numbers in an in-memory set so that IsHandMarked
 * needs no disk access. Load fills that set from existing files and must run before lookups are
 * meaningful. Mark and Unmark each change the file, publish an event and update the set while
 * holding a shared lock. GetMarkedHands re-reads the hands from the files on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using static Common.Workflow;
using ZenreVex.Import;
using ZenreVex.MarkedHands;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class MarkedHandsProvider : IMarkedHandsProvider
    {
        object _handle = new object();
        /// <summary>
        /// Holds game numbers alone, without the room.
        /// </summary>
        HashSet<long> _handsMarkedHs = new HashSet<long>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarkedHandsProvider Load()
        {
            // When the folder is missing, the set stays empty.
            if (Directory.Exists(PathsProvider.MarkedHandsDir))
                Directory.GetFiles(PathsProvider.MarkedHandsDir, "*", SearchOption.AllDirectories)
                    .ForEach(LoadIds);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Hand> GetMarkedHands()
        {
            lock (_handle)
                if (Directory.Exists(PathsProvider.MarkedHandsDir))
                {
                    var hands = HandsFromFilesProvider
                        .GetHandsFromDirectory(PathsProvider.MarkedHandsDir).NotNull().ToList();

                    // The sort key is each hand's age. Example: a hand played an hour ago has a
                    // key of one hour, and one played yesterday has a key of about a day.
                    hands.SortBy(x => DateTime.Now - x.DatePlayed);

                    return hands;
                }
                else
                    return Enumerable.Empty<Hand>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Unmark(Hand hand)
        {
            lock (_handle)
            {
                FileHelper.RemoveIfExists(GetFilePath(hand.GameNumber, hand.Room));

                EventAggregator.GetEvent<HandUnmarked>().Publish(hand);

                _handsMarkedHs.Remove(hand.GameNumber);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Mark(Hand hand)
        {
            if (hand == null)
                throw new ArgumentNullException("hand");
            
            lock (_handle)
            {
                // The room folder is created first because WriteAllText does not create
                // directories.
                DirectoryHelper.CreateIfNotExists(GetRoomPath(hand.Room));
                // A hand that is already marked has its file overwritten with the current hand
                // history text.
                File.WriteAllText(GetFilePath(hand.GameNumber, hand.Room), hand.HHString);

                EventAggregator.GetEvent<HandMarked>().Publish(hand);

                _handsMarkedHs.Add(hand.GameNumber);
            }
        }

        /// <summary>
        /// Reflects only Load, Mark and Unmark, not files added or deleted on disk by other means.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsHandMarked(Hand hand)
        {
            return _handsMarkedHs.Contains(hand.GameNumber);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        string GetFilePath(long handId, Rooms room)
        {
            // Example: game 12345 in a room whose string form is R gives
            // MarkedHandsDir\R\12345.txt.
            return GetRoomPath(room) + @"\" + handId + ".txt";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        string GetRoomPath(Rooms room)
        {
            return PathsProvider.MarkedHandsDir + @"\" + room;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void LoadIds(string file)
        {
            long n;
            // The file name minus ".txt" must parse as a long, so "12345.txt" adds 12345 and any
            // other name is ignored.
            if (long.TryParse(new FileInfo(file).Name.Remove(".txt"), out n))
                _handsMarkedHs.Add(n);
        }
    }
}
