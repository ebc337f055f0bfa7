/*
 * Coordinates the replayer for one window by holding the hand view model currently shown and
 * keeping navigation, listeners, title, log and saved options in step with it. Hand view models
 * come from a per-hand cache, so reselecting a hand reuses its model. Option and profile changes
 * rebuild the current hand's model from scratch instead. A dialog can also load a pasted hand
 * history as an uncached hand.
 */
namespace ZenreVex.Replayer
{
    using Common;
    using global::Common;
    using Config;
    using Database;
    using Gurock.SmartInspect;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using PopupHudEditor;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using DataView;
    using Hud;
    using ParseAndProcess;
    using Poker;

    public partial class ReplayerViewModel : ObservableObject
    {
        /// <summary>
        /// Starts with an empty delegate so the setter can raise it without a null check when no
        /// one has subscribed.
        /// </summary>
        public event Action<ReplayerHandViewModel> CurrentHandChanged = delegate { };
        /// <summary>
        /// Only Options.IsMini is read here; it is passed to every hand view model this class
        /// creates.
        /// </summary>
        private readonly ReplayerViewProps Props;
        /// <summary>
        /// Cleared when a custom hand history is loaded, since that hand does not belong to this
        /// list.
        /// </summary>
        public List<HandIdViewProps> Hands;
        public List<ReplayerProfile> AvailableProfiles { get; set; }

        public bool ShowNavigation { get; set; }

        public bool ShowHandList { get; set; }

        private ReplayerNavigationViewModel navigation;
        public ReplayerNavigationViewModel Navigation
        {
            get { return navigation; }
            set { navigation = value; RaisePropertyChanged(nameof(Navigation)); }
        }

        private ReplayerHandListViewModel handList;
        public ReplayerHandListViewModel HandList
        {
            get { return handList; }
            set { handList = value; RaisePropertyChanged(nameof(HandList)); }
        }

        private ReplayerHandViewModel currentHand;
        /// <summary>
        /// Setting this drives everything that depends on the shown hand, in this order:
        /// navigation, listeners, title, property change, then logging.
        /// </summary>
        public ReplayerHandViewModel CurrentHand
        {
            get
            {
                return currentHand;
            }
            set
            {
                // Under unit tests every assignment is ignored, so currentHand keeps its previous
                // value.
                if (TestEnvironment.IsInUnittest)
                {
                    return;
                }

                // Reassigning the same instance does nothing, so navigation and listeners are not
                // notified twice.
                if (currentHand != value)
                {
                    currentHand = value;
                    // Navigation is told about the new hand both as an observer and as a state
                    // provider. The second call is made on whatever the first returns.
                    Navigation?.OnHandNavigationObserverChanged(value)
                        .OnHandNavigationStateProviderChanged(value);

                    this.CurrentHandChanged(value);

                    // A null hand leaves the previous title in place.
                    if (value != null)
                    {
                        // Produces "SB/BB - table - date", for example "0.5/1 - Alpha - " followed
                        // by the date. The " - table" part is left out when the table name is
                        // blank.
                        Title = $"{value.Hand.SBAmount.RoundDeviation()}/{value.Hand.BBAmount.RoundDeviation()}{(string.IsNullOrWhiteSpace(value.Hand.TableName) ? null : " - " + value.Hand.TableName)} - {value.Hand.DatePlayed}";
                    }
                    RaisePropertyChanged(nameof(CurrentHand));

                    ((Session)LogSessions.Replayer).LogMessage($"CurrentHand changed. CurrentHand=\n{CurrentHand?.Hand?.HH}");
                    if (currentHand == null)
                    {
                        ((Session)LogSessions.Replayer).LogError("CurrentHand becomes null");
                    }
                }
            }
        }

        private bool showHerosCards;
        /// <summary>
        /// A change is written to ConfigReplayer and saved, then the current hand is rebuilt so the
        /// new card visibility takes effect. Only after that is the property change raised.
        /// </summary>
        public bool ShowHerosCards
        {
            get
            {
                return showHerosCards;
            }
            set
            {
                if (showHerosCards != value)
                {
                    showHerosCards = value;
                    ConfigReplayer.I.ShowHerosCards = value;
                    ConfigReplayer.I.Save();
                    OnReplayerOptionsChanged();
                    RaisePropertyChanged(nameof(ShowHerosCards));
                }
            }
        }

        private bool showOpponentsCards;
        /// <summary>
        /// Same persistence and rebuild sequence as ShowHerosCards.
        /// </summary>
        public bool ShowOpponentsCards
        {
            get
            {
                return showOpponentsCards;
            }
            set
            {
                if (showOpponentsCards != value)
                {
                    showOpponentsCards = value;
                    ConfigReplayer.I.ShowOpponentsCards = value;
                    ConfigReplayer.I.Save();
                    OnReplayerOptionsChanged();
                    RaisePropertyChanged(nameof(ShowOpponentsCards));
                }
            }
        }

        private string title;
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// One view model per parsed hand, keyed by the Hand instance. A cached model keeps the
        /// nickname it was built with, so later lookups with a different nickname still return it
        /// unchanged.
        /// </summary>
        private readonly Dictionary<ParseAndProcess.Hand, ReplayerHandViewModel> viewModelCache;

        public ReplayerProfile CurrentReplayerProfile { get; set; }

        public RelayCommand<ReplayerProfile> SwitchProfileCommand { get; set; }

        /// <summary>
        /// Each read returns a new RelayCommand bound to SwitchToAnotherHandHistory.
        /// </summary>
        public ICommand SetHandCommand
        {
            get
            {
                return new RelayCommand(SwitchToAnotherHandHistory);
            }
        }

        /// <summary>
        /// Shows hand hidtory dialog, where you can edit and preview hand history
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SwitchToAnotherHandHistory()
        {
            if (TestEnvironment.IsInUnittest)
            {
                return;
            }

            // The dialog is prefilled with the last previewed hand history from
            // ConfigPopupHudEditor.
            var hh = new DialogService().ShowDialog<string>(
                new HandHistoryDialogViewModel()
                {
                    HandHistory = ConfigPopupHudEditor.I.PreviewedHandHistory
                }, new OkCancelDialogView(new HandHistoryDialogView()));

            if (!string.IsNullOrWhiteSpace(hh))
            {
                ((Session)LogSessions.Replayer).LogMessage("Switching to CUSTOM HH \n" + hh);

                // If parsing fails nothing changes, and the previous preview stays saved.
                var parsedHand = ParseAndProcess.Hand.FromHandHistory(hh);
                if (parsedHand != null)
                {
                    this.Hands = null;
                    // This model is built directly and not cached. The hero nickname comes from
                    // the parsed hand's configured hero, or null if there is none.
                    this.CurrentHand =
                        new ReplayerHandViewModel(
                            parsedHand,
                            parsedHand.HeroPlayerByConfig?.Nickname,
                            Props.Options.IsMini);
                    ConfigPopupHudEditor.I.PreviewedHandHistory = hh;
                    ConfigPopupHudEditor.I.Save();
                }
            }
            else
            {
                // A blank dialog result is saved as the previewed history too, replacing the
                // earlier text.
                ConfigPopupHudEditor.I.PreviewedHandHistory = hh;
                ConfigPopupHudEditor.I.Save();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SwitchProfile(ReplayerProfile profile)
        {
            // Selecting the profile that is already current does nothing.
            if (this.CurrentReplayerProfile != profile)
            {
                ((Session)LogSessions.UserActions).LogMessage(
                    "Replayer: Switch profile. profile.RootDir = " + profile.RootDir);

                this.CurrentReplayerProfile = profile;
                // Stores the chosen profile's root directory against the current hand's room, so
                // the choice is remembered per room. This reads CurrentHand.Hand, so a hand must
                // be shown.
                ConfigReplayer.I.ReplayersForRooms.AddOrSet(this.CurrentHand.Hand.Room, profile.RootDir);
                ConfigReplayer.I.Save();
                // The hand is rebuilt bypassing the cache, so the new profile is applied to a
                // fresh view model.
                CurrentHand = GetHandViewModelRecached(this.CurrentHand.Hand, this.CurrentHand.NicknameOnPrefferedSeat);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnReplayerClosed()
        {
            Navigation?.OnStop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReplayerOptionsChanged()
        {
            // With no hand shown there is nothing to rebuild.
            if (CurrentHand != null)
            {
                // The playback position is taken before the rebuild so it can be restored
                // afterwards.
                int prevIndex = CurrentHand.CurrentHandStateIndex;
                // Navigation is stopped before the model it drives is replaced.
                Navigation?.OnStop();
                CurrentHand = this.GetHandViewModelRecached(
                    this.CurrentHand.Hand, this.CurrentHand.NicknameOnPrefferedSeat);
                // Applies the same state index to the rebuilt model. This relies on the new model
                // having at least as many hand states as the old one.
                CurrentHand.SetHandState(CurrentHand.HandStates[prevIndex], false);
                CurrentHand.OnReplayerSizeChanged();
            }
        }

        /// <summary>
        /// Switch hand history
        /// </summary>
        /// <param name="item"></param>
        private void SwitchHand(ReplayerHandListItem item)
        {
            // If the list item has no focused player, the nickname passed on is null.
            CurrentHand = GetHandViewModel(item.Hand, item.FocusedPlayer?.Nickname);
        }

        /// <summary>
        /// Gets hand view model for parsed hand. Shows the same view model under hand history dialog and replayer
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerHandViewModel GetHandViewModelRecached(Hand hand, string playerOnPreferredSeat)
        {
            // Dropping the cached entry forces GetHandViewModel to build a new model from the
            // current options.
            viewModelCache.RemoveIfExists(hand);
            return GetHandViewModel(hand, playerOnPreferredSeat);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerHandViewModel GetHandViewModel(Hand hand, string playerOnPreferredSeat)
        {
            // A model is created only on the first request for a given hand. Every later call
            // returns that same instance.
            if (!this.viewModelCache.ContainsKey(hand))
            {
                var item = new ReplayerHandViewModel(hand, playerOnPreferredSeat, Props.Options.IsMini);
                this.viewModelCache.Add(hand, item);
            }

            return this.viewModelCache[hand];
        }

        private bool CurrentProfileCanBeChanged(ReplayerProfile profile)
        {
            // Returns true only for a profile other than the current one, matching the check at
            // the top of SwitchProfile.
            return profile != CurrentReplayerProfile;
        }
    }
}
