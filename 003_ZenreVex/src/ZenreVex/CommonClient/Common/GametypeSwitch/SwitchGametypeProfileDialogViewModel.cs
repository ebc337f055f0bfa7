/*
 * Holds the state of a dialog for choosing a game type and a profile of entity type T, and reports
 * each selection change to an observer. GameType, Profile and AvailableProfiles raise
 * PropertyChanged when set, so bound views update. The private switch methods change the selection
 * only when it differs from the current one, then call ISwitchProfileDialogObserver with the new
 * game type and profile Id. The Can-predicates reject null and the current selection, so commands
 * bound to them stay disabled for a no-op choice.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    public partial class SwitchGametypeProfileDialogViewModel<T> : ObservableObject where T : MultiEntity
    {
        private readonly ISwitchProfileDialogObserver observer;
        private Repository<T> repository;
        private IProfileForGametypeProvider profileProvider;

        private GameTypeOption gameType;

        public GameTypeOption GameType
        {
            get { return gameType; }
            set { gameType = value; RaisePropertyChanged("GameType");}
        }

        private T profile;

        public T Profile
        {
            get { return profile; }
            set { profile = value; RaisePropertyChanged("Profile"); }
        }

        private ObservableCollection<T> availableProfiles;

        public ObservableCollection<T> AvailableProfiles
        {
            get { return availableProfiles; }
            set { availableProfiles = value; RaisePropertyChanged("AvailableProfiles"); }
        }

        /// <summary>
        /// Unlike GameType, this setter and the other plain setters below raise no change
        /// notification.
        /// </summary>
        private GameTypeOption previousGameType1;

        public GameTypeOption PreviousGameType1
        {
            get { return previousGameType1; }
            set { previousGameType1 = value; }
        }

        private GameTypeOption previousGameType2;

        public GameTypeOption PreviousGameType2
        {
            get { return previousGameType2; }
            set { previousGameType2 = value; }
        }

        private RelayCommand<GameTypeOption> switchGameTypeCommand;

        public RelayCommand<GameTypeOption> SwitchGameTypeCommand
        {
            get { return switchGameTypeCommand; }
            set { switchGameTypeCommand = value; }
        }

        private RelayCommand<T> switchProfileCommand;

        public RelayCommand<T> SwitchProfileCommand
        {
            get { return switchProfileCommand; }
            set { switchProfileCommand = value; }
        }

        private void SwitchGameType(GameTypeOption gametype)
        {
            if (GameType != gametype)
            {
                GameType = gametype;
                // When no profile is selected, 0 is passed as the profile Id.
                observer.OnGameTypeSwitched(gametype, Profile?.Id ?? 0);
            }
        }

        private List<GameTypeOption> availableGameTypes;

        public List<GameTypeOption> AvailableGameTypes
        {
            get { return availableGameTypes; }
            set { availableGameTypes = value; }
        }

        private void SwitchProfile(T profile)
        {
            if (profile != Profile)
            {
                Profile = profile;
                // profile must be non-null here, since its Id is read after assignment.
                observer.OnProfileSwitched(GameType, Profile.Id);
            }
        }

        private bool CanSwitchGametype(GameTypeOption gameType)
        {
            // Null and the current game type, compared with Equals, are both rejected.
            return gameType != null && !gameType.Equals(GameType);
        }

        //SwitchProfile command action
        private void ExecuteSwitchProfileCommand(T x)
        {
            SwitchProfile(x);
        }

        private bool CanExecuteSwitchProfileCommand(T x)
        {
            // Compares by Id: with the current Profile Id at 5, a different object that also has
            // Id 5 gives false.
            return x != null && (this.Profile == null || x.Id != this.Profile.Id);
        }
    }
}
