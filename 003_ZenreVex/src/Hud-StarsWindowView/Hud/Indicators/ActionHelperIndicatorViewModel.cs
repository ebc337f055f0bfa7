/*
 * Tracks whether live dynamic hand messages for one room keep pace with hands coming in through
 * auto-import. Each dynamic message for Room marks the indicator active and records its game
 * number. Each auto-imported hero hand for Room, while the import worker runs, looks for its game
 * number in that set. A match is removed. A hand that was never announced switches the indicator
 * off. Both handlers share ReceivedGameNumbers and IsActive under one lock. ReceivedGameNumbers
 * must be assigned from outside before either handler runs, because this class never creates it.
 */
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using ZenreVex.ParseAndProcess;
using ZenreVex.Import;
using System.Collections.Generic;
using ZenreVex.Hud.Helpers;
using System.Runtime.CompilerServices;

namespace ZenreVex.Hud
{
    public class ActionHelperIndicatorViewModel : ObservableObject
    {
        private bool isActive;
        private bool isHandsAutoImporting;

        /// <summary>
        /// Holds game numbers seen in dynamic messages whose imported hand has not yet arrived. An
        /// entry is removed once its hand is imported.
        /// </summary>
        public HashSet<long> ReceivedGameNumbers;

        private string programAbbreviation;
        private string programName;
        private Rooms room;
        private AutoImportWorker autoImportWorker;

        public bool IsActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isActive; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isActive = value; RaisePropertyChanged("IsActive"); }
        }

        public bool IsHandsAutoImporting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isHandsAutoImporting; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isHandsAutoImporting = value; RaisePropertyChanged("IsHandsAutoImporting"); }
        }

        public string ProgramAbbreviation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return programAbbreviation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { programAbbreviation = value; }
        }

        public string ProgramName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return programName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { programName = value; }
        }

        public Rooms Room
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return room; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { room = value; }
        }

        /// <summary>
        /// Serialises the two handlers, because each of them reads and writes ReceivedGameNumbers
        /// and IsActive.
        /// </summary>
        private object lockObject = new object();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnHandAutoImported(Hand hand)
        {
            lock (lockObject)
            {
                // Hands from other rooms, hands without the hero, and hands arriving while the
                // worker is stopped change nothing, not even IsHandsAutoImporting.
                if (hand.Room == Room && hand.HasHero && AutoImportWorker.IsStarted)
                {
                    // This flag is set here and never cleared by this class.
                    IsHandsAutoImporting = true;

                    // For example, a message for game 42 adds 42, and importing hand 42 removes it
                    // and leaves IsActive as it is. Importing hand 43 with no prior message turns
                    // IsActive off, provided it was on.
                    if (ReceivedGameNumbers.Contains(hand.GameNumber))
                    {
                        ReceivedGameNumbers.Remove(hand.GameNumber);
                    }
                    else if (IsActive)
                    {
                        LogSessions.Main.LogMessage("Turn off isActive for Room = " + Room);
                        IsActive = false;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDynamicMessagesSequenceProcessed(DynamicHandData msg)
        {
            lock (lockObject)
            {
                // Null messages and messages for other rooms are ignored.
                if (msg != null && msg.Room == Room)
                {
                    IsActive = true;

                    if (!ReceivedGameNumbers.Contains(msg.GameNumber))
                        ReceivedGameNumbers.Add(msg.GameNumber);
                }
            }
        }
    }
}
