namespace ZenreVex.Replayer
{
    using System.Collections.Generic;
    using System.Linq;
    using global::Common;
    using Config;
    using ParseAndProcess;

    public partial class ReplayerViewModel
    {
        /// <summary>
        /// The replayer of the props' current hand: its navigation, the list of the context's hands (when there are
        /// any) and the replayer profiles to choose from.
        /// </summary>
        public ReplayerViewModel(ReplayerViewProps props)
        {
            props.Validate();
            Props = props;
            viewModelCache = new Dictionary<Hand, ReplayerHandViewModel>();

            showHerosCards = ConfigReplayer.I.ShowHerosCards;
            showOpponentsCards = ConfigReplayer.I.ShowOpponentsCards;
            ShowNavigation = props.Options?.ShowNavigation ?? false;
            ShowHandList = props.Options?.ShowHandList ?? false;

            AvailableProfiles = ReplayerProfileRepository.Profiles
                .Concat(ReplayerProfileRepository.DefaultProfiles.Where(x => ReplayerProfileRepository.Profiles.All(y => y.RootDir != x.RootDir)))
                .ToList();
            CurrentReplayerProfile = ConfigReplayer.I.GetReplayerProfile(props.CurrentHand.Hand.Room);
            SwitchProfileCommand = new RelayCommand<ReplayerProfile>(SwitchProfile, CurrentProfileCanBeChanged);

            Hands = props.Context?.Hands;
            // the list's hands: by their ids, or only those it has loaded (lists that give no ids)
            if (Hands != null && (Hands.Count > 0 || props.Context.LoadedHands?.Count > 0))
            {
                List<ReplayerHandListItemViewModel> loadedHands = props.Context.LoadedHands?
                    .Where(x => x.Hand != null)
                    .Select(x => ReplayerHandListItemViewModel.FromHand(x.Hand, x.PlayerInFocus))
                    .ToList();
                HandList = new ReplayerHandListViewModel(Hands, loadedHands);
                HandList.SelectedHandChanged += SwitchHand;
                Navigation = new ReplayerNavigationViewModel(HandList, HandList);

                ReplayerHandListItemViewModel currentItem = HandList.Hands.FirstOrDefault(x => x.Model.Hand == props.CurrentHand.Hand);
                if (currentItem != null)
                {
                    HandList.OnSelectedHandChanged(currentItem);
                }
            }
            else
            {
                Navigation = new ReplayerNavigationViewModel();
            }

            CurrentHand = GetHandViewModel(props.CurrentHand.Hand, props.CurrentHand.PlayerInFocus);
        }
    }
}
