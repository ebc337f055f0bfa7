namespace ZenreVex.DataView {
	using System.Collections.Generic;
	using System.Linq;
	using Poker;

	public partial class TournamentInfoFilterViewModel {
		public TournamentInfoFilterViewModel(TournamentInfoFilter model, ITournamentFilterChangedObserver observer, bool setModel = true, object parent = null)
			: base(model, setModel, parent) {
			this.observer = observer;
			this.AvailableRooms = new List<Rooms?> { null }.Concat(RoomsHelper.AllSupportedRooms.Select(x => (Rooms?)x)).ToList();
			this.PropertyChanged += this.viewModel_PropertyChanged;
		}
	}
}
