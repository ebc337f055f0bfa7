using Common;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
    public partial class ReplayerNavigationViewModel
    {
        /// <summary>
        /// Navigation through the actions of the current hand and, when a hand list is given, through the hands of the list.
        /// </summary>
        public ReplayerNavigationViewModel(IReplayerHandListNavigationStateProvider handListNavigationStateProvider = null,
            IReplayerHandListNavigationObserver handListNavigationObserver = null)
        {
            _handListNavigationStateProvider = handListNavigationStateProvider;
            _handListNavigationObserver = handListNavigationObserver;
            ShowHandListNavigation = handListNavigationStateProvider != null && handListNavigationObserver != null;

            NextActionCommand = new RelayCommand(_nextAction, _nextActionCanExecute);
            PreviousActionCommand = new RelayCommand(_previousAction, _previousActionCanExecute);
            PlayCommand = new RelayCommand(OnPlay, _playCanExecute);
            StopCommand = new RelayCommand(OnStop, _stopCanExecute);
            ResetCommand = new RelayCommand(_resetHand, _resetCanExecute);
            SwitchStreetCommand = new RelayCommand<Streets>(_changeCurrentStreet, _switchStreetCanExecute);
            SkipToEndCommand = new RelayCommand(_skipToEnd, _skipToEndCanExecute);

            if (ShowHandListNavigation)
            {
                NextHandCommand = new RelayCommand(_nextHand, _nextHandCanExecute);
                PreviousHandCommand = new RelayCommand(_previousHand, _previousHandCanExecute);
            }
        }
    }
}
