/*
 * Decides whether the room's indicator stays active by pairing table handles. Each processed
 * dynamic message sequence for the room sets IsActive and records its non-zero table handle. Each
 * later auto-imported hero hand from that room uses up the recorded handle for its table. A hand
 * whose table was never recorded turns IsActive off. Both handlers hold the same lock because they
 * share the handle set and IsActive.
 */
using System;
using System.Collections.Generic;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Hud;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public class ActionHelperIndicatorByTableHwnd : ActionHelperIndicatorViewModel
    {
        private IFindTable _iFindTable;
        private HashSet<IntPtr> _doesTableLooksLikeRealTableHashSet;

        private readonly object _lockObject = new object();

        public override void OnHandAutoImported(Hand hand)
        {
            lock (_lockObject)
            {
                if (hand.Room != Room || !hand.HasHero || !AutoImportWorker.IsStarted)
                    return;

                IsHandsAutoImporting = true;

                // A hand without a window handle is looked up. If its table still isn't found, the
                // hand is skipped and IsActive is left unchanged.
                if (hand.TableHwnd == IntPtr.Zero)
                    hand.TableHwnd = _iFindTable.FindTable(hand);

                if (hand.TableHwnd == IntPtr.Zero)
                    return;

                // The handle is removed, so one recorded message sequence vouches for only one
                // imported hand.
                if (_doesTableLooksLikeRealTableHashSet.Contains(hand.TableHwnd))
                    _doesTableLooksLikeRealTableHashSet.Remove(hand.TableHwnd);
                else if (IsActive)
                {
                    LogSessions.Main.LogMessage("Turn off isActive for Room = " + Room);
                    IsActive = false;
                }
            }
        }

        public override void OnDynamicMessagesSequenceProcessed(DynamicHandData msg)
        {
            lock (_lockObject)
            {
                if (msg == null || msg.Room != Room)
                    return;

                IsActive = true;

                if (!_doesTableLooksLikeRealTableHashSet.Contains(msg.TableHwnd) && msg.TableHwnd != IntPtr.Zero)
                    _doesTableLooksLikeRealTableHashSet.Add(msg.TableHwnd);
            }
        }
    }
}
