/*
 * Backs the player picker. It holds the current selection (a NicknameRoom or a
 * PlayerAliasViewModel), a recent-players list and an open flag for the dropdown, and it exposes
 * the chosen players through IPlayersProvider. The selection commands and the search path first
 * refuse changes while a manual import runs. They then set SelectedObject, record and save the
 * choice in ConfigPlayerDialog, and notify the observer. The recent list is rebuilt from
 * ConfigPlayerDialog when settings update or a selected entity is reported, and it is cleared when
 * settings are saved.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.Properties;
using Common;

namespace ZenreVex.Common
{
	public partial class PlayerDialogViewModel : ObservableObject, IPlayersProvider
	{
		private readonly IPlayerDialogObserver observer;
		private PlayersRepository repo;
		private ObservableCollection<PlayerAliasViewModel> aliases;
		private ObservableCollection<NicknameRoom> lastSelectedPlayers;
		private object selectedObject;
		private bool isOpened;
		private ImportStateProvider importStateProvider;
		public ObservableCollection<PlayerAliasViewModel> Aliases
		{
			get => aliases;
			set => aliases = value;
		}

		public ObservableCollection<NicknameRoom> LastSelectedPlayers
		{
			get => lastSelectedPlayers;
			set
			{
				lastSelectedPlayers = value;
				RaisePropertyChanged(nameof(LastSelectedPlayers));
			}
		}

		public object SelectedObject
		{
			get => selectedObject;
			set
			{
				// Any new selection closes the dropdown, so picking an entry also dismisses it.
				selectedObject = value;
				if (IsOpened)
				{
					IsOpened = false;
				}

				RaisePropertyChanged(nameof(SelectedObject));
			}
		}

		public IPlayersProvider SelectedPlayersProvider
		{
			get
			{
				// A selection that is an IPlayersProvider is used directly, while an alias view
				// model is asked for its model; any other value gives null.
				var p = SelectedObject as IPlayersProvider;
				if (p == null && (SelectedObject is PlayerAliasViewModel alias))
				{
					p = alias.GetModel();
				}

				return p;
			}
		}

		public bool IsOpened
		{
			get => isOpened;
			set
			{
				isOpened = value;
				RaisePropertyChanged(nameof(IsOpened));
			}
		}

		public ICommand ChoosePlayerCommand
		{
			get { return new RelayCommand(ChoosePlayer); }
			
		}
		public ICommand EditAliasesCommand => new RelayCommand(OnAliasesEditClicked);
		public RelayCommand<PlayerAliasViewModel> SelectAliasCommand
		{
			get
			{
				// The CanExecute test compares references, so the alias that is already selected
				// stays disabled.
				return new RelayCommand<PlayerAliasViewModel>(x =>
				{
					if (!ValidateImport())
						return;
					SelectedObject = x;
					ConfigPlayerDialog.I.OnAliasSelected(x.Model.Id);
					ConfigPlayerDialog.I.Save();
					observer?.OnPlayerAliasSelected(MultyEntityExtensions.GetEntity<PlayerAlias>(x.Model.Id));
				}, x => SelectedObject != x);
			}
		}

		public RelayCommand<NicknameRoom> SelectPlayerCommand
		{
			get
			{
				return new RelayCommand<NicknameRoom>(x =>
				{

					// This repeats the CanExecute test, because Execute can be called without it,
					// as ChoosePlayer does.
					if (Equals(x, SelectedObject))
						return;
					if (!ValidateImport())
						return;
					SelectedObject = x;
					ConfigPlayerDialog.I.OnPlayerSelected(x);
					ConfigPlayerDialog.I.Save();
					observer?.OnPlayerSelected(x);
					// The chosen player leaves the recent list, which matches IsValid excluding
					// the current selection.
					LastSelectedPlayers.RemoveIfExists(x);

				}, x => !Equals(SelectedObject, x));
			}
		}

		private void ChoosePlayer()
		{
			NicknameRoom? nickname = null;
			if (ValidateImport())
			{
				nickname = SearchDialog.SearchPlayerService.ShowSearchPlayerDialog();
				// Import state is checked again after the modal search closes, because an import
				// may have started meanwhile. In that case the warning is shown and the old
				// selection is kept.
				if (ValidateImport())
				{
					if(nickname.HasValue && !Equals(nickname.Value, SelectedObject))
						SelectPlayerCommand.Execute(nickname.Value);
				}
			}
		}
		
		public PlayerDialogViewModel()
		{
			
			// These subscriptions keep the recent list in step with ConfigPlayerDialog.
			WorkflowPoint.SettingsUpdated.Subscribe(OnSettingsUpdated);
			WorkflowPoint.SettingsSaved.Subscribe(OnSettingsSaved);
			ConfigPlayerDialog.I.OnSelectedEntityAction += SelectEntity;
			
		}

		private void OnAliasesEditClicked()
		{
			// Opens or activates the config window centred on the mouse and switches it to the
			// aliases tab.
			OpenWindowHelper.OpenWindowOrActivate(() => WindowPositionHelper.SetOpenInCenterMouse(new ConfigWindow()))
				.Content.Cast<FrameworkElement>()
				.FindChild<ConfigView>()
				.AliasesTab.IsSelected = true;
			IsOpened = false;
		}

		public IEnumerable<NicknameRoom> GetSelectedPlayers()
		{
			// Unlike GetPlayers, this skips the alias fallback and returns null when the selection
			// is not an IPlayersProvider.
			return (SelectedObject as IPlayersProvider)?.GetPlayers();
		}

		private bool ValidateImport()
		{
			if (importStateProvider.IsManualImportRunning)
			{
				Workflow.Get<IMessageDialogService>().ShowOkDialog(Properties.MainWindow.YouCantCangePlayerDuringImport);
				return false;
			}

			return true;
		}

		public IEnumerable<NicknameRoom> GetPlayers()
		{
			// A missing provider gives an empty sequence instead of null.
			return SelectedPlayersProvider?.GetPlayers() ?? System.Linq.Enumerable.Empty<NicknameRoom>();
		}

		private void AddAlias(PlayerAlias x)
		{
			Aliases.Add(new PlayerAliasViewModel(x));
		}

		private void EditAlias(PlayerAlias x)
		{
			// Aliases are matched by model Id, and an unknown alias is ignored.
			var alias = Aliases.FirstOrDefault(y => y.Model.Id == x.Id);
			if (alias == null)
				return;

			alias.SetModel(x);
		}

		private void RemoveAlias(PlayerAlias x)
		{
			Aliases.Remove(y => y.Model.Id == x.Id);

		}
		private void OnSettingsUpdated(ConfigPlayerDialog x)
		{
			DispatcherHelper.InvokeIfNotSTA(PlayersChanged, System.Windows.Threading.DispatcherPriority.Normal);
		}

		private void OnSettingsSaved(object x)
		{
			LastSelectedPlayers?.Clear();
		}

		private void SelectEntity(object entity)
		{
			PlayersChanged();
		}

		private void PlayersChanged()
		{
			// The whole collection is replaced, so the setter's change notification rebinds the
			// list.
			LastSelectedPlayers = ConfigPlayerDialog.I.LastSelectedPlayers.Where(IsValid).ToObservableCollection();
		}

		private bool IsValid(NicknameRoom x)
		{
			// Excludes the current selection and any player the repository does not contain.
			return (Equals(x, SelectedObject) == false) && repo.ContainsPlayer(x);
		}
	}
}
