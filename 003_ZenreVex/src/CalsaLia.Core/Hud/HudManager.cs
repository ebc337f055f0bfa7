/*
 * Routes poker hand events to one TableHudManager per table window handle, creating each manager
 * on first use and disposing it when its table closes. Dynamic message sequences, Party Poker
 * dynamic hands and auto-imported hands all enter under the shared syncRoot lock. They record game
 * numbers in handledGameNumbers so that a DynamicNewHandReceived event is published only for an
 * unseen game, then pass the work to the table manager on a background task. An auto-imported hand
 * drives a full HUD update only when no earlier path has handled its game; otherwise it may only
 * push known showdown cards. The move handlers shift and save HUD position deltas in
 * ConfigHudDeltas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Common;
using static Common.Workflow;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Hud.Entities;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public partial class HudManager
    {
        /// <summary>
        /// Keyed by table window handle; GetOrCreateTableHudManager adds entries and OnTableClosed
        /// removes them.
        /// </summary>
        public Dictionary<IntPtr, TableHudManager> TableHudManagers;
        private readonly IFindTable tableFinder;
        /// <summary>
        /// Once any Pacific dynamic message arrives, auto-imported Pacific hands skip the HUD
        /// update, because the dynamic path is expected to cover them.
        /// </summary>
        private bool isPacificDynamicReceived;
        /// <summary>
        /// Index of the last accepted Party dynamic hand; hands with a lower index are dropped as
        /// stale.
        /// </summary>
        private int lastPartyMessageIndex;
        private readonly object syncRoot;
        public static bool IsPopupsDisabled;
        private IRegHelper regHelper;
        /// <summary>
        /// Shared by the dynamic and auto-import paths so that one game does not drive two HUD
        /// updates.
        /// </summary>
        private readonly HashSet<long> handledGameNumbers;

        public void OnDynamicMessagesReceived(DynamicMessagesSequence msg)
        {
            ((Session) LogSessions.Hud).EnterMethod(string.Format("HM.OnDynMsgRec #{0}", msg?.IndexOverall));
            try
            {
                // These argument checks throw into the catch below, so they are logged rather than
                // reaching the caller.
                if (msg == null)
                    throw new ArgumentNullException("msg");
                if (msg.TableHwnd == IntPtr.Zero)
                    throw new ArgumentException("msg.TableHwnd can't be zero");
                lock (syncRoot)
                {
                    ((Session) LogSessions.Hud).LogMessage(string.Format("Entered lock HM.OnDynMsgRec #{0}", msg.IndexOverall));
                    TableHudManager tableHudManager = GetOrCreateTableHudManager(msg.TableHwnd, msg.Room);
                    if (msg.SideSoftware.IsPacific())
                        isPacificDynamicReceived = true;
                    // Only the first message seen for a game number publishes the new-hand event;
                    // later messages for the same game skip straight to the task.
                    if (!handledGameNumbers.Contains(msg.GameNumber))
                    {
                        handledGameNumbers.Add(msg.GameNumber);
                        EventAggregator.GetEvent<DynamicNewHandReceived>().Publish(new DynamicHandData(msg.GameNumber, msg.Room, msg.TableHwnd, msg.SideSoftware));
                    }
                    ((Session) tableHudManager.Log).LogMessage(string.Format("Starting task in  HM.OnDynMsgRec #{0}", msg.IndexOverall));
                    // The table manager does its handling outside the lock on a pool thread. The
                    // lock only guards the dictionary, the flag and the set, so tasks for one
                    // table may run in any order.
                    Task.Factory.StartNew(() =>
                    {
                        string threadName = string.Format("{0}: {1}", msg.SideSoftware.ToAbbr(), msg.IndexString);
                        ((Session) tableHudManager.Log).EnterThread(threadName);
                        tableHudManager.HandleDynamicMsg(msg);
                        ((Session) tableHudManager.Log).LeaveThread(threadName);
                    });
                }
            }
            catch (Exception ex)
            {
                ((Session) LogSessions.Hud).LogException(string.Format("in HudManager.OnDynamicMessagesReceived, {0}\n\n{1}", msg, msg?.FirstMessage?.OriginalMessage), ex);
            }
            ((Session) LogSessions.Hud).LeaveMethod("HM.OnDynMsgRec");
        }

        public void OnPartyPokerDynamicHandReceived(Hand hand, int msgIndex)
        {
            ((Session) LogSessions.Hud).EnterMethod(string.Format("OnPPDynHandRec #{0}", msgIndex));
            try
            {
                lock (syncRoot)
                {
                    ((Session) LogSessions.Hud).LogMessage(string.Format("Entered lock in OnPPDynHandRec  #{0}", msgIndex));
                    // Example: with lastPartyMessageIndex 10, index 9 returns here, while a
                    // repeated 10 still passes. The early return still runs the finally block, so
                    // LeaveMethod is logged.
                    if (msgIndex < lastPartyMessageIndex)
                        return;
                    TableHudManager tableHudManager = GetOrCreateTableHudManager(hand.TableHwnd, hand.Room);
                    if (!handledGameNumbers.Contains(hand.GameNumber))
                    {
                        EventAggregator.GetEvent<DynamicNewHandReceived>().Publish(new DynamicHandData(hand.GameNumber, hand.Room, hand.TableHwnd, SideSoftware.PartyCaption));
                        handledGameNumbers.Add(hand.GameNumber);
                    }
                    ((Session) tableHudManager.Log).LogMessage(string.Format("Starting task in OnPPDynHandRec msg#{0}", hand.DynamicMessage?.IndexOverall));
                    Task.Factory.StartNew(() => tableHudManager.HandleDynamicHand(hand));
                    // Set only after the task is queued, so a rejected stale hand never moves the
                    // index.
                    lastPartyMessageIndex = msgIndex;
                }
            }
            finally
            {
                ((Session) LogSessions.Hud).LeaveMethod("OnPPDynHandRec");
            }
        }

        public void HandleHandAutoImported(Hand hand)
        {
            // Returns before any logging when auto import is not running.
            if (!AutoImportWorker.IsStarted)
                return;
            ((Session) LogSessions.Hud).EnterMethod("HM.OnHandAI");
            try
            {
                lock (syncRoot)
                {
                    ((Session) LogSessions.Hud).LogMessage(string.Format("Enter lock in HM.OnHandAI #{0}", hand.GameNumber));
                    // Skips when a dynamic path already handled the game, when there is no hero,
                    // for Zoom hands, or for Pacific once dynamic Pacific data has been seen.
                    bool skipHudUpdate = handledGameNumbers.Contains(hand.GameNumber) || !hand.HasHero || hand.IsZoom
                        || (hand.Room == Rooms.Pacific && isPacificDynamicReceived);
                    if (!skipHudUpdate)
                    {
                        // A zero handle falls back to tableFinder. A zero result from the finder
                        // means no table window matches.
                        IntPtr tableHwnd = hand.TableHwnd == IntPtr.Zero ? tableFinder.FindTable(hand) : hand.TableHwnd;
                        if (tableHwnd != IntPtr.Zero)
                        {
                            hand.TableHwnd = tableHwnd;
                            TableHudManager tableHudManager = GetOrCreateTableHudManager(tableHwnd, hand.Room);
                            ((Session) tableHudManager.Log).LogMessage(string.Format("Starting task in OnHandAI hand#{0}", hand.GameNumber));
                            Task.Factory.StartNew(() => tableHudManager.OnHandAutoImported(hand));
                        }
                        else
                        {
                            LogSessions.Hud.LogErrorUnqiue(string.Format("Can't find descriptor for table \"{0}\"", hand.TableName, "hudcontroller.descriptor"), null, Level.Warning);
                        }
                        // Marked as handled even when no table was found, so a repeat of this game
                        // later falls into the showdown-only branch.
                        handledGameNumbers.Add(hand.GameNumber);
                    }
                    else if (!hand.IsZoom && hand.Players.Any(x => !x.IsHero && x.IsCardsKnown) && hand.HasHero)
                    {
                        ((Session) LogSessions.Hud).LogMessage(string.Format("Showing known pocket cards in HUD for processed hand #{0} on table {1}", hand.GameNumber, hand.TableName));
                        // Handles an already-processed hand that shows an opponent's cards. It
                        // adds showdown info to an existing HUD instead of running a full update.
                        IntPtr tableHwnd = hand.TableHwnd == IntPtr.Zero ? tableFinder.FindTable(hand) : hand.TableHwnd;
                        if (tableHwnd != IntPtr.Zero)
                        {
                            hand.TableHwnd = tableHwnd;
                            // Looks up the manager only and never creates one; a table with no HUD
                            // yet gets no showdown info.
                            TableHudManager tableHudManager = TableHudManagers.GetValue(tableHwnd);
                            if (tableHudManager != null)
                            {
                                ShowdownHudInfo info = ShowdownHudInfo.FromHand(hand);
                                if (info != null)
                                {
                                    // ShowdownHudInfo.FromHand may yield null, which is checked
                                    // above. The update goes through DispatcherHelper at Normal
                                    // priority.
                                    DispatcherHelper.InvokeIfNotSTA(() => tableHudManager.HandleNewShowdownInfo(info), DispatcherPriority.Normal);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in this handler is logged as a unique warning and swallowed.
                LogSessions.Hud.LogExceptionUnique("in HudManager.OnHandAutoImported", ex, null, Level.Warning);
            }
            ((Session) LogSessions.Hud).LeaveMethod("HM.OnHandAI");
        }

        private TableHudManager GetOrCreateTableHudManager(IntPtr tableHwnd, Rooms room)
        {
            // Callers already hold syncRoot. C# lock is re-entrant on the same thread, so taking
            // it again here does not deadlock.
            lock (syncRoot)
            {
                TableHudManager tableHudManager;
                if (!TableHudManagers.TryGetValue(tableHwnd, out tableHudManager))
                {
                    // New managers take the room of the first event seen for that handle.
                    TableHudManagers.Add(tableHwnd, tableHudManager = new TableHudManager(tableHwnd, room, false));
                }
                return tableHudManager;
            }
        }

        public void OnTableClosed(IntPtr tableHwnd)
        {
            lock (syncRoot)
            {
                TableHudManager tableHudManager = TableHudManagers.GetValue(tableHwnd);
                if (tableHudManager == null)
                    return;
                // Disposal runs in the background while the entry is removed at once. A later
                // event for the same handle therefore creates a fresh manager.
                Task.Run(() => tableHudManager.Dispose());
                TableHudManagers.Remove(tableHwnd);
            }
        }

        private void OnStatPageItemMoved(StatPageItemMovedInHudEventArgs e)
        {
            // Each move shifts the stored delta for the moved item and saves at once, so every
            // drag is persisted. The three handlers below follow the same pattern.
            ConfigHudDeltas.I.ShiftDelta(e.StatPageItemViewLogical.HudDeltaParams, e.Delta);
            ConfigHudDeltas.I.Save();
        }

        private void OnHudMenuMoved(HudMenuMovedEventArgs e)
        {
            ConfigHudDeltas.I.ShiftDelta(e.HudMenuLogical.HudDeltaParams, e.Delta);
            ConfigHudDeltas.I.Save();
        }

        private void OnShowdownSeatViewMoved(ShowdownSeatViewMovedEventArgs e)
        {
            ConfigHudDeltas.I.ShiftDelta(e.ViewLogical.HudDeltaParams, e.Delta);
            ConfigHudDeltas.I.Save();
        }

        private void OnShowdownBoardViewMoved(ShowdownBoardViewMovedEventArgs e)
        {
            ConfigHudDeltas.I.ShiftDelta(e.ViewLogical.HudDeltaParams, e.Delta);
            ConfigHudDeltas.I.Save();
        }
    }
}
