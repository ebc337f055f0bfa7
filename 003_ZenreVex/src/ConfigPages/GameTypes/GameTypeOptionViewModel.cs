/*
 * Edits one GameTypeOption: its name, the popup and HUD profiles it uses, its game type and its
 * FishRegOption settings, with the nested parts wrapped in their own view-models. SetModel fills a
 * missing profile with the first profile in the matching repository from Workflow. GetModel stores
 * profiles back only as ids. The private Update methods rebuild the choice lists from the
 * repositories, and the profile event handlers call them regardless of their arguments.
 */
using System.Linq;
using System.Collections.ObjectModel;

using Common;

using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    public partial class GameTypeOptionViewModel : ViewModelBase<GameTypeOption>
    {
        private GameTypeViewModel gameType;
        private string name;
        private PopupProfile popupProfile;
        private HudProfile hudProfile;
        private ObservableCollection<PopupProfile> availablePopups;
        private ObservableCollection<HudProfile> availableHuds;
        private FishRegOptionViewModel fishRegOption;

        public override void SetModel(GameTypeOption model)
        {
            // A null name is shown as "new game type"; GetModel then writes that text back, so the
            // default becomes the stored name.
            this.Name = model.Name ?? "new game type";

            // When the model has no profile, its id is set to the first repository profile's id,
            // or 0 if the repository is empty, so the model refers to an existing profile whenever
            // one exists.
            if (model.PopupProfile == null)
                model.PopupProfileId = Workflow.Get<Repository<PopupProfile>>().ListObjects.FirstOrDefault()?.Id ?? 0;
            if (model.HudProfile == null)
                model.HudProfileId = Workflow.Get<Repository<HudProfile>>().ListObjects.FirstOrDefault()?.Id ?? 0;

            // The fallback repeats the first-in-repository choice for the view, so the selection
            // matches the id written above; with an empty repository it stays null.
            this.PopupProfile = model.PopupProfile ?? Workflow.Get<Repository<PopupProfile>>().ListObjects.FirstOrDefault();
            this.HudProfile = model.HudProfile ?? Workflow.Get<Repository<HudProfile>>().ListObjects.FirstOrDefault();
            // GameType and FishRegOption get fresh nested view-models on every SetModel, and
            // assigning them through the setters rebinds the view to the new ones.
            this.GameType = new GameTypeViewModel(model.GameType);
            this.FishRegOption = new FishRegOptionViewModel(model.FishRegOption);
        }

        public override GameTypeOption GetModel(GameTypeOption model)
        {
            model.Name = this.Name;
            model.GameType = this.GameType.GetModel();
            // Profiles are saved by id only; a cleared selection is stored as 0, the same value
            // SetModel uses when the repository is empty.
            model.PopupProfileId = this.PopupProfile?.Id ?? 0;
            model.HudProfileId = this.HudProfile?.Id ?? 0;
            model.FishRegOption = this.FishRegOption.GetModel();
            return model;
        }
        
        public GameTypeViewModel GameType
        {
            get { return this.gameType; }
            set
            {
                this.gameType = value;
                this.RaisePropertyChanged("GameType");
            }
        }
        
        #region Custom profiles
        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                this.RaisePropertyChanged("Name");
            }
        }

        public PopupProfile PopupProfile
        {
            get { return this.popupProfile; }
            set
            {
                this.popupProfile = value;
                this.RaisePropertyChanged("PopupProfile");
            }
        }

        public HudProfile HudProfile
        {
            get { return this.hudProfile; }
            set
            {
                this.hudProfile = value;
                this.RaisePropertyChanged("HudProfile");
            }
        }

        public ObservableCollection<PopupProfile> AvailablePopups
        {
            get { return this.availablePopups; }
            set
            {
                this.availablePopups = value;
                this.RaisePropertyChanged("AvailablePopups");
            }
        }

        public ObservableCollection<HudProfile> AvailableHuds
        {
            get { return this.availableHuds; }
            set
            {
                this.availableHuds = value;
                this.RaisePropertyChanged("AvailableHuds");
            }
        }

        public FishRegOptionViewModel FishRegOption
        {
            get { return this.fishRegOption; }
            set
            {
                this.fishRegOption = value;
                this.RaisePropertyChanged("FishRegOption");
            }
        }

        /// <summary>
        /// Replaces the whole collection with a fresh copy of the repository list instead of
        /// editing it, so the setter's PropertyChanged makes bound selectors reload.
        /// </summary>
        private void UpdateAvailablePopups()
        {
            this.AvailablePopups = Workflow.Get<Repository<PopupProfile>>().ListObjects.ToObservableCollection<PopupProfile>();
        }

        private void UpdateAvailableHuds()
        {
            this.AvailableHuds = Workflow.Get<Repository<HudProfile>>().ListObjects.ToObservableCollection<HudProfile>();
        }

        /// <summary>
        /// Each HUD handler ignores the saved, cloned or deleted profile it receives and rebuilds
        /// the full list, so every kind of repository change is handled the same way.
        /// </summary>
        private void HudProfileSaved(HudProfile profile)
        {
            this.UpdateAvailableHuds();
        }

        private void HudProfilesCloned(MultiEntityClonedEventArgs<HudProfile> args)
        {
            this.UpdateAvailableHuds();
        }

        private void HudProfileDeleted(HudProfile profile)
        {
            this.UpdateAvailableHuds();
        }

        private void HudProfileMultiDeleted(HudProfile profile)
        {
            this.UpdateAvailableHuds();
        }

        /// <summary>
        /// The popup handlers mirror the HUD ones: whatever changed, AvailablePopups is rebuilt
        /// from the repository.
        /// </summary>
        private void PopupProfileSaved(PopupProfile profile)
        {
            this.UpdateAvailablePopups();
        }

        private void PopupProfilesCloned(MultiEntityClonedEventArgs<PopupProfile> args)
        {
            this.UpdateAvailablePopups();
        }

        private void PopupProfileDeleted(PopupProfile profile)
        {
            this.UpdateAvailablePopups();
        }

        private void PopupProfileMultiDeleted(PopupProfile profile)
        {
            this.UpdateAvailablePopups();
        }
        #endregion
    }
}
