/*
 * Keeps an editable copy of a tournament filter (buy-in, starting stack in big blinds, table size,
 * total players, bounty flag and room) for binding, and reports each edit as a fresh filter.
 * SetModel copies a filter into child RangeViewModels and plain properties, and GetModel writes
 * them back. The range view models call OnRangeChanged on this object as their observer.
 * OnRangeChanged rebuilds the filter and hands it to FilterChanged subscribers and to the
 * tournament observer. The isSettingModel flag, shared by these paths, silences those reports
 * while a model is being loaded.
 */
namespace ZenreVex.DataView {
	using System;
	using System.Collections.Generic;
	using Common;
	using Poker;
	using Range = ZenreVex.Common.Range;

	public partial class TournamentInfoFilterViewModel : global::Common.ViewModelBase<TournamentInfoFilter>, IRangeChangedObserver {
		private readonly ITournamentFilterChangedObserver observer;
		/// <summary>
		/// True only inside SetModel, so that callbacks fired while the fields are being replaced
		/// do not publish a half-built filter.
		/// </summary>
		private bool isSettingModel;
		private bool isTournamentInfoTableSizeFitlerVisibile;
		private RangeViewModel buyIn;
		private RangeViewModel initialStacksizeInBb;
		private bool hasBounty;
		private Rooms? room;
		private RangeViewModel tableSize;
		private RangeViewModel totalPlayers;

		public event Action<TournamentInfoFilter> FilterChanged;

		public List<Rooms?> AvailableRooms { get; set; }

		// --------------------------------------------------------------------------------
		public override void SetModel(TournamentInfoFilter model) {
			// Set before the ranges are rebuilt and cleared only after every field is assigned; if
			// it were cleared earlier, a callback could report a filter mixing old and new values.
			this.isSettingModel = true;

			this.BuyIn                  = new RangeViewModel(model.BuyIn, this, null);
			this.InitialStacksizeInBb   = new RangeViewModel(model.InitialStacksizeInBb, this, null);
			// Right infinity is turned off here and for no other range.
			this.TableSize              = new RangeViewModel(model.TableSize, this, null) { IsRightInfinityPossible = false };
			this.TotalPlayers           = new RangeViewModel(model.TotalPlayers, this, null);
			this.HasBounty              = model.HasBounty;
			this.Room                   = model.Room;

			this.isSettingModel = false;
		}

		// --------------------------------------------------------------------------------
		public override TournamentInfoFilter GetModel(TournamentInfoFilter model) {
			// Overwrites the fields of the filter passed in and returns that same instance, so the
			// caller receives its own object back, now updated.
			model.BuyIn                 = this.BuyIn.GetModel();
			model.InitialStacksizeInBb  = this.InitialStacksizeInBb.GetModel();
			model.TableSize             = this.TableSize.GetModel();
			model.TotalPlayers          = this.TotalPlayers.GetModel();
			model.HasBounty             = this.HasBounty;
			model.Room                  = this.Room;

			return model;
		}

		// --------------------------------------------------------------------------------
		public bool IsTournamentInfoTableSizeFitlerVisibile {
			get { return this.isTournamentInfoTableSizeFitlerVisibile; }
			set {
				this.isTournamentInfoTableSizeFitlerVisibile = value;
				this.RaisePropertyChanged("IsTournamentInfoTableSizeFitlerVisibile");
			}
		}

		// --------------------------------------------------------------------------------
		public RangeViewModel BuyIn {
			get { return this.buyIn; }
			set {
				this.buyIn = value;
				this.RaisePropertyChanged("BuyIn");
			}
		}

		// --------------------------------------------------------------------------------
		public RangeViewModel InitialStacksizeInBb {
			get { return this.initialStacksizeInBb; }
			set {
				this.initialStacksizeInBb = value;
				this.RaisePropertyChanged("InitialStacksizeInBb");
			}
		}

		// --------------------------------------------------------------------------------
		public bool HasBounty {
			get { return this.hasBounty; }
			set {
				this.hasBounty = value;
				this.RaisePropertyChanged("HasBounty");
			}
		}

		// --------------------------------------------------------------------------------
		public Rooms? Room {
			get { return this.room; }
			set {
				this.room = value;
				this.RaisePropertyChanged("Room");
			}
		}

		// --------------------------------------------------------------------------------
		public RangeViewModel TableSize {
			get { return this.tableSize; }
			set {
				this.tableSize = value;
				this.RaisePropertyChanged("TableSize");
			}
		}

		// --------------------------------------------------------------------------------
		public RangeViewModel TotalPlayers {
			get { return this.totalPlayers; }
			set {
				this.totalPlayers = value;
				this.RaisePropertyChanged("TotalPlayers");
			}
		}

		// --------------------------------------------------------------------------------
		public void OnRangeChanged(Range range) {
			// The range argument is ignored, so calls with null work the same; the whole filter is
			// rebuilt whatever changed.
			if (this.isSettingModel) return;
			TournamentInfoFilter model = this.GetModel();
			// Event subscribers and the observer are handed the same filter instance.
			this.FilterChanged?.Invoke(model);
			this.observer?.OnTournamentFilterChanged(model);
		}

		// --------------------------------------------------------------------------------
		private void viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			// The table-size visibility flag is left out because it affects only what is shown,
			// not the filter's content.
			if (!this.isSettingModel && e.PropertyName != "IsTournamentInfoTableSizeFitlerVisibile") {
				this.OnRangeChanged(null);
			}
		}
	}
}
