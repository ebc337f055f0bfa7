using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    public partial class SwitchGametypeProfileDialogViewModel<T>
    {
        /// <summary>
        /// The game type and the profile a HUD or popup is shown with, switched to another one of the config's game types
        /// (the two used last offered first) or of the profiles; the observer rebuilds what it shows.
        /// </summary>
        public SwitchGametypeProfileDialogViewModel(GameTypeOption gameType, int profileId, ISwitchProfileDialogObserver observer, IList<GameTypeOption> previousGameTypes)
        {
            this.observer = observer;
            repository = Workflow.Get<Repository<T>>();
            profileProvider = Workflow.Get<IProfileForGametypeProvider>();
            GameType = gameType;
            Profile = profileId.GetEntity<T>();
            AvailableProfiles = new ObservableCollection<T>(repository.ListObjects);
            AvailableGameTypes = ConfigGameTypes.I.GameTypes;
            PreviousGameType1 = previousGameTypes.ElementAtOrDefault(0);
            PreviousGameType2 = previousGameTypes.ElementAtOrDefault(1);
            SwitchGameTypeCommand = new RelayCommand<GameTypeOption>(SwitchGameType, CanSwitchGametype);
            SwitchProfileCommand = new RelayCommand<T>(ExecuteSwitchProfileCommand, CanExecuteSwitchProfileCommand);
        }
    }
}
