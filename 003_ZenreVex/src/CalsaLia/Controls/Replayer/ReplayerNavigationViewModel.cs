/*
 * A view model for the replayer's navigation controls: stepping through actions, auto-playing,
 * switching streets and moving between hands. Requests to move are passed to observer interfaces,
 * and each availability check reads a state provider. Auto-play runs on a DispatcherTimer that
 * advances one action per tick until the provider reports that no action is left. The hand
 * observer and the hand state provider must be set through the OnHand... methods before any
 * command or play call, because every use dereferences them without a null check.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ZenreVex;
using ZenreVex.Poker;
using Common;
using ZenreVex.Config;

namespace ZenreVex.Replayer
{
    public partial class ReplayerNavigationViewModel : ObservableObject
    {
        private IReplayerHandNavigationStateProvider _handNavigationStateProvider = null;
        private IReplayerHandNavigationObserver _handNavigationObserver = null;
        private IReplayerHandListNavigationStateProvider _handListNavigationStateProvider = null;
        private IReplayerHandListNavigationObserver _handListNavigationObserver = null;

        /// <summary>
        /// A new timer is created on each OnPlay. OnStop stops it but keeps the reference.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _autoPlayerTimer = null;

        /// <summary>
        /// Unlike IsPlaying and CurrentStreet, this setter raises no property-change notification.
        /// </summary>
        private bool _showHandListNavigation = false;
        private bool _isPlaying = false;
        private Streets _currentStreet = Streets.Preflop;

        public bool ShowHandListNavigation { [MethodImpl(MethodImplOptions.NoInlining)] get => _showHandListNavigation; [MethodImpl(MethodImplOptions.NoInlining)] set => _showHandListNavigation = value; }
        /// <summary>
        /// Raises change notification so that bindings on play and stop state refresh.
        /// </summary>
        public bool IsPlaying { [MethodImpl(MethodImplOptions.NoInlining)] get => _isPlaying; [MethodImpl(MethodImplOptions.NoInlining)] set { _isPlaying = value; RaisePropertyChanged(nameof(IsPlaying)); } }
        public Streets CurrentStreet { [MethodImpl(MethodImplOptions.NoInlining)] get => _currentStreet; [MethodImpl(MethodImplOptions.NoInlining)] set { _currentStreet = value; RaisePropertyChanged(nameof(CurrentStreet)); } }

        //actions navigation
        public ICommand NextActionCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public ICommand PreviousActionCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public ICommand PlayCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public ICommand StopCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public ICommand ResetCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Takes the target street as its parameter; _switchStreetCanExecute checks that street.
        /// </summary>
        public RelayCommand<Streets> SwitchStreetCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public ICommand SkipToEndCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        //hand navigation
        public RelayCommand NextHandCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public RelayCommand PreviousHandCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _changeCurrentStreet(Streets street)
        {
            // The local street is updated before the observer is told, so the bound value already
            // matches when the observer reacts.
            CurrentStreet = street;
            _handNavigationObserver.OnSwitchStreet(street);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerNavigationViewModel OnHandNavigationObserverChanged(IReplayerHandNavigationObserver observer)
        {
            _handNavigationObserver = observer;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerNavigationViewModel OnHandNavigationStateProviderChanged(IReplayerHandNavigationStateProvider state)
        {
            _handNavigationStateProvider = state;
            // Takes the street from the new provider so the displayed street follows the newly
            // supplied hand state. A null provider throws here.
            CurrentStreet = _handNavigationStateProvider.CurrentStreet;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlay()
        {
            // Without this guard a second timer would start, and both would advance the hand on
            // every interval.
            if (IsPlaying)
            {
                return;
            }

            // If the hand is already at its last action, it is reset first so that play starts
            // again from the beginning instead of stopping on the first tick.
            if (_handNavigationStateProvider.IsNextActionAvailable == false)
            {
                _handNavigationObserver.OnReset();
            }

            IsPlaying = true;

            // The interval comes from configuration in milliseconds. For example, 500 gives two
            // actions per second.
            _autoPlayerTimer = new System.Windows.Threading.DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(ConfigReplayer.I.AutoPlayActionIntervalMs) };

            _autoPlayerTimer.Tick += _autoPlayNextActionTimerCallback;
            _autoPlayerTimer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnStop()
        {
            // Calling this while not playing does nothing. The timer null check covers the case
            // where IsPlaying was set directly without OnPlay.
            if (IsPlaying)
            {
                if (_autoPlayerTimer != null)
                {
                    _autoPlayerTimer.Stop();
                }

                IsPlaying = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _autoPlayNextActionTimerCallback(object sender, EventArgs e)
        {
            // Each tick advances exactly one action. Once none remain, the timer stops itself and
            // clears IsPlaying, which ends auto-play without a call to OnStop.
            if (_handNavigationStateProvider.IsNextActionAvailable)
            {
                _handNavigationObserver.OnNextAction();
            }
            else
            {
                _autoPlayerTimer.Stop();
                IsPlaying = false;
            }

            // The timer changes what is available without any user input, so WPF is told to
            // re-query CanExecute on every command; otherwise the buttons would keep stale enabled
            // states.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// A manual step stops auto-play first, so the timer cannot advance the hand as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private void _nextAction() { OnStop(); _handNavigationObserver.OnNextAction(); }
        [MethodImpl(MethodImplOptions.NoInlining)] private bool _nextActionCanExecute() => _handNavigationStateProvider.IsNextActionAvailable;

        [MethodImpl(MethodImplOptions.NoInlining)] private void _previousAction() { OnStop(); _handNavigationObserver.OnPreviousAction(); }
        [MethodImpl(MethodImplOptions.NoInlining)] private bool _previousActionCanExecute() => _handNavigationStateProvider.IsPreviousActionAvailable;

        /// <summary>
        /// A street is enabled only if its enum value is not beyond the last street the hand
        /// reaches. This relies on Streets being declared in play order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private bool _switchStreetCanExecute(Streets street) => _handNavigationStateProvider.LastStreet >= street;

        [MethodImpl(MethodImplOptions.NoInlining)] private void _skipToEnd() => _handNavigationObserver.OnSkipToEnd();
        [MethodImpl(MethodImplOptions.NoInlining)] private bool _skipToEndCanExecute() => _handNavigationStateProvider.IsNextActionAvailable;

        [MethodImpl(MethodImplOptions.NoInlining)] private bool _playCanExecute() => IsPlaying == false;

        [MethodImpl(MethodImplOptions.NoInlining)] private void _resetHand() => _handNavigationObserver.OnReset();

        /// <summary>
        /// Reset is blocked during auto-play and when the hand is already at its first action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private bool _resetCanExecute() => IsPlaying == false && _handNavigationStateProvider.IsPreviousActionAvailable;
        [MethodImpl(MethodImplOptions.NoInlining)] private bool _stopCanExecute() => IsPlaying == true;

        //navigates through hands
        [MethodImpl(MethodImplOptions.NoInlining)] private void _nextHand() => _handListNavigationObserver.OnNextHand();
        /// <summary>
        /// Hand-list commands use a separate observer and state provider, independent of the
        /// action-level ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private bool _nextHandCanExecute() => _handListNavigationStateProvider.IsNextHandAvailable;

        [MethodImpl(MethodImplOptions.NoInlining)] private void _previousHand() => _handListNavigationObserver.OnPreviousHand();
        [MethodImpl(MethodImplOptions.NoInlining)] private bool _previousHandCanExecute() => _handListNavigationStateProvider.IsPreviousHandAvailable;
    }
}
