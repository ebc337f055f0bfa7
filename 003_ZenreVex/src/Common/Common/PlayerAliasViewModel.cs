/*
 * View model for a player alias that keeps the model's players in an observable collection for
 * binding. SetModel copies the players in and hooks a handler that keeps PlayersCount current.
 * GetModel writes the players back. The add command grows the list through a search dialog, and
 * each add then refreshes PlayersCount through that same handler.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
	public partial class PlayerAliasViewModel : MultiEntityViewModel<Model.PlayerAlias>
	{
		public override void SetModel(Model.PlayerAlias model) {
			base.SetModel(model);
			// IsSettingModel stays true while copying, so PropertyChangedHandler, which checks it,
			// neither updates Title nor sets IsDirty.
			IsSettingModel = true;
			Players = model.Players.ToObservableCollection();
			PlayersCount = Players.Count;
			// Hooking the new collection keeps PlayersCount in step with later adds and removals.
			this.Players.CollectionChanged += PlayersCollectionChanged2;
			IsSettingModel = false;
		}
		
		public override Model.PlayerAlias GetModel(Model.PlayerAlias model) {
			base.GetModel(model);
			// ToList copies the players into a new list, so later edits to the collection leave
			// this model unchanged.
			model.Players = Players.ToList();
			return model;
		}

		
		public ObservableCollection<Poker.NicknameRoom> Players {
			get { return players; }
			set {
				players = value;
				RaisePropertyChanged("Players");
			}
		}
		ObservableCollection<Poker.NicknameRoom> players;

		public int PlayersCount {
			get { return playersCount; }
			set
			{
				playersCount = value;
				RaisePropertyChanged("PlayersCount");
			}
		}
		int playersCount;

		public string Title
		{
			get => title;
			set { title = value; RaisePropertyChanged("Title"); }
		}
		private string title;

		public bool IsNameInEditMode
		{
			get => isNameInEditMode;
			set { isNameInEditMode = value; RaisePropertyChanged("IsNameInEditMode"); }
		}
		private bool isNameInEditMode;

		public ICommand AddPlayerCommand {
			get {
				return new RelayCommand(delegate {
				                        	// A null result adds nothing. A found player is added,
				                        	// which raises CollectionChanged and so updates
				                        	// PlayersCount.
				                        	var player = SearchDialog.SearchPlayerService.ShowSearchPlayerDialog();
				                        	if (player != null) {
				                        		Players.Add(player.Value);
				                        	}
				                        });
			}
		}
		
		public override string ToString() {
			// A Name of "Regs" with 3 players gives "Regs (3)".
			return $"{Name} ({PlayersCount})";
		}

		private void PropertyChangedHandler(object sender, PropertyChangedEventArgs e) {
			if (!IsSettingModel) {
				if ((e.PropertyName == nameof(Name)) || (e.PropertyName == nameof(PlayersCount))) {
					Title = ToString();
				}
				if (e.PropertyName == nameof(Name)) {
					IsDirty = true;
				}
			}
		}
		
		private void PlayersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			IsDirty = true;
		}
		private void PlayersCollectionChanged2(object sender, NotifyCollectionChangedEventArgs e) {
			PlayersCount = Players.Count;
		}
	}
}
