/*
 * Drives the table HUD from a hand replayer. When a replayer view model switches to a hand, the
 * HUD is built or refreshed for that hand's initial state. Each later state change rebuilds a
 * partial hand up to the last action and pushes it to the HUD. OnReplayerHandChanged calls
 * OnHandStarted, then makes the view model current and subscribes to its HandStateChanged event,
 * which routes non-final states to the public OnHandStateChanged. All handlers serialize on the
 * shared LockObject, and drawing goes through the TableHudManager, which Dispose releases.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Replayer;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Контроллер отвечающий за HUD
    /// </summary>
    public partial class ReplayerHudController : IDisposable
    {
        private ReplayerViewModel _replayerViewModel;

        public ReplayerViewModel ReplayerViewModel
        {
            get => _replayerViewModel;
            set => _replayerViewModel = value;
        }

        private readonly nint               _tableHwnd;
        private readonly TableHudManager    _tableHudManager;

        public IRegHelper IRegHelper;
        public IProfileForGametypeProvider ProfileForGametypeProvider;
        public IActionHitsStatRanges ActionHitsStatRanges;
        private readonly SessionAdvanced    _session;
        private readonly string             Name;
        /// <summary>
        /// Must be assigned before any handler runs; each handler locks on it outside its try
        /// block, so a null value throws to the caller instead of being logged. The nested call
        /// from OnReplayerHandChanged into OnHandStarted re-enters the same lock, which the owning
        /// thread is allowed to do.
        /// </summary>
        public  object                      LockObject;
        public HudProfile HudProfile;
        public bool IsEditorsPreview;

        /// <summary>
        /// The view model whose HandStateChanged event is subscribed; OnHandStateChanged refuses
        /// calls for any other hand.
        /// </summary>
        private ReplayerHandViewModel _currentReplayerHandViewModel;

        /// <summary>
        /// Calling this directly, without OnReplayerHandChanged, draws the HUD but makes no view
        /// model current, so later OnHandStateChanged calls are refused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnHandStarted(Hand hand, string nicknameOnPrefferedSeat)
        {
            lock (LockObject)
            {
                Common.LogSessions.Replayer.EnterMethod($"{nameof(ReplayerHudController)}.{nameof(OnHandStarted)}, gameNumber = {hand.GameNumber}, {nameof(nicknameOnPrefferedSeat)}={nicknameOnPrefferedSeat}");

                try
                {
                    // The HUD is built from the hand as it looks before any action, not from the
                    // full hand.
                    hand = HandHelper.GetHandInInitialStateProcessed(hand);
                    hand.TableName = Name;
                    // Tags the copy with this table's name and window handle and marks it dynamic,
                    // the same steps OnHandStateChanged applies to its partial hand.
                    hand.TableHwnd = _tableHwnd;
                    hand.IsDynamic = true;

                    // Stats are taken for the player named by nicknameOnPrefferedSeat, falling
                    // back to the hero when no nickname is given.
                    var hudData = HudDataHelper
                        .GetHudDataOnHandStart(hand, HandSources.Replayer,
                                               hand.GetPlayer(nicknameOnPrefferedSeat ?? hand.Heroname), _session, HudProfile, ReplayerViewModel);
                    if (hudData != null)
                    {
                        hudData.IsEditorsPreview = IsEditorsPreview;

                        hudData.TableHudManager = _tableHudManager;
                        // The first hand creates the HUD and later hands only update it; both run
                        // on a pool task, so the lock can be released before drawing ends.
                        if (!_tableHudManager.IsHudCreated)
                            Task.Factory.StartNew(() => _tableHudManager.CreateHud(hudData));
                        else
                            Task.Factory.StartNew(() => _tableHudManager.UpdateHudForNewHand(hudData));

                        // Logs the number of display filter proxies, or zero when that list is
                        // null.
                        _session.LogInt("hudData.HudProfile.DisplayFiltersProxies.Count",
                            hudData.HudPopupProxy.DisplayFiltersProxies != null
                                ? hudData.HudPopupProxy.DisplayFiltersProxies.Count : 0);
                    }
                    else
                        _session.LogErrorUnqiue($@"HudData is null");
                }
                catch (Exception ex)
                {
                    _session.LogExceptionUnique($"{nameof(ReplayerHudController)}.{nameof(OnHandStarted)}", ex);
                }

                Common.LogSessions.Replayer.LeaveMethod($"{nameof(ReplayerHudController)}.{nameof(OnHandStarted)}");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnHandStateChanged(Hand hand, ActionInHand lastAction, Streets lastStreet, string nicknameOnPrefferedSeat = null)
        {
            lock (LockObject)
            {
                Common.LogSessions.Replayer.EnterMethod($"{nameof(OnHandStateChanged)}, {nameof(lastAction)}={lastAction}, {nameof(lastStreet)} = {lastStreet}");

                try
                {
                    // Both checks throw inside the try, so a misordered call is only logged and
                    // the HUD stays unchanged.
                    if (_currentReplayerHandViewModel == null)
                        throw new InvalidOperationException(
                            $"{nameof(OnHandStateChanged)} called but {nameof(_currentReplayerHandViewModel)} is null");

                    // The hand must be the one OnReplayerHandChanged last registered; a call for
                    // an earlier hand is refused.
                    if (_currentReplayerHandViewModel.Hand != hand)
                        throw new InvalidOperationException(
                            $"{nameof(OnHandStateChanged)} called before {nameof(OnHandStarted)} called for the given hand");

                    // With a last action, the hand is cut at that action's position in the full
                    // action list; if it is the third action overall, index 2 and lastStreet are
                    // passed. Without one, the initial state is used, as on hand start.
                    var hand2 =  lastAction != null
                            ? HandHelper.GetPartialHandProcessed(hand,
                                                                 hand.GetAllActions().IndexOf(lastAction), lastStreet)
                            : HandHelper.GetHandInInitialStateProcessed(hand);

                    hand2.TableName = Name;
                    hand2.TableHwnd = _tableHwnd;
                    hand2.IsDynamic = true;
                    var hudData = HudDataHelper
                        .GetHudDataOnActionInHand(hand2, HandSources.Replayer,
                                                hand2.GetPlayer(nicknameOnPrefferedSeat ?? hand.Heroname),
                                                _session, HudProfile, ReplayerViewModel);

                    if (hudData != null)
                    {
                        hudData.IsEditorsPreview = IsEditorsPreview;
                        hudData.TableHudManager  = _tableHudManager;
                    }
                    // Unlike OnHandStarted, this update runs synchronously while the lock is held.
                    _tableHudManager.UpdateHudForHand(hudData);
                }
                catch (Exception ex)
                {
                    _session.LogExceptionUnique($"in {nameof(ReplayerHudController)}.{nameof(OnHandStateChanged)}", ex);
                }

                Common.LogSessions.Replayer.LeaveMethod($"{nameof(OnHandStateChanged)}");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReplayerHandChanged(ReplayerHandViewModel vm)
        {
            lock (LockObject)
            {
                LogSessions.Replayer.EnterMethod($"{nameof(OnReplayerHandChanged)}, .{nameof(vm.CurrentHandState)}.{nameof(vm.CurrentHandState.IsFirstState)} = {vm.CurrentHandState.IsFirstState}, .{nameof(vm.Hand)}.{nameof(vm.Hand.GameNumber)} = {vm.Hand.GameNumber}");

                try
                {
                    // Rewinds the view model to its first state when it isn't there, so the HUD
                    // built next matches the replayer.
                    if (!vm.CurrentHandState.IsFirstState)
                        vm.OnReset();
                    // Runs before the view model becomes current, since OnHandStarted doesn't
                    // check that field.
                    OnHandStarted(vm.Hand, vm.NicknameOnPrefferedSeat);
                    // Detaching the previous view model first leaves only the new one subscribed;
                    // if the same view model comes again, the pair of calls leaves a single
                    // subscription.
                    if (_currentReplayerHandViewModel != null)
                        _currentReplayerHandViewModel.HandStateChanged -= OnHandStateChanged;
                    _currentReplayerHandViewModel = vm;
                    vm.HandStateChanged += OnHandStateChanged;
                }
                catch (Exception ex)
                {
                    LogSessions.Replayer.LogExceptionUnique($"in {nameof(ReplayerHudController)}.OnReplayingHandChanged", ex);
                }

                LogSessions.Replayer.LeaveMethod($"{nameof(OnReplayerHandChanged)}");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHandStateChanged(ReplayerHandViewModel sender, ReplayerHandStateChangedEventArgs e)
        {
            lock (LockObject)
            {
                // Final states are skipped, so the HUD keeps the last non-final step.
                if (!e.NewState.IsFinalState)
                    OnHandStateChanged(sender.Hand, e.NewState.LastActionInHand, e.NewState.Street, sender.NicknameOnPrefferedSeat);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The null-conditional skips disposal when no manager was set.
            _tableHudManager?.Dispose();
        }
    }
}
