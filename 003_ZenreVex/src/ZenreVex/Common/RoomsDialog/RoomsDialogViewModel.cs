/*
 * Backs a dialog for choosing Rooms values: SetModel wraps room values in selectable view-models,
 * GetModel turns the current ticks back into a list, and a short summary string tracks the choice.
 * Each wrapper gets this view-model as its observer, so selection changes come back through
 * OnSelectedChanged, which sets the changed flag and rebuilds the summary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Poker;
using ZenreVex.Properties;

namespace ZenreVex.Common.RoomsDialog
{
	public class RoomsDialogViewModel : ViewModelBase<List<Rooms>>, ISelectableEntityViewModelObserver<Rooms>
	{
		private List<SelectableEntityViewModel<Rooms>> rooms;
		private string         _selectedRoomsString;

		public List<SelectableEntityViewModel<Rooms>> Rooms
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return rooms; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { rooms = value; }
		}

		/// <summary>
		/// Set only by OnSelectedChanged; GetModel returns the untouched Model while it is false.
		/// </summary>
		public bool WasSelectionChanged = false;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetModel(List<Rooms> selectedRooms)
		{
			// With every room already selected no unticked entries are needed; otherwise selected
			// rooms are wrapped as ticked and the remaining enum values as unticked, so the list
			// also offers the rooms left out.
			if (selectedRooms.Count == RoomsHelper.RoomsCount)
				Rooms = selectedRooms.ToList(x => new SelectableEntityViewModel<Rooms>(x, true, this));
			else
				Rooms = selectedRooms.Select(a => new SelectableEntityViewModel<Rooms>(a, true, this)).Union(EnumHelper.GetValues<Rooms>().Except(selectedRooms).Select(a => new SelectableEntityViewModel<Rooms>(a, false, this))).ToList();

			// The first summary below uses selectedRooms in their given order; later rebuilds read
			// this sorted list.
			Rooms.SortByDesc(x => x.Entity, new RoomsPriorityComparer());
			SetSelectedRoomsString(selectedRooms);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List<Rooms> GetModel(List<Rooms> model)
		{
			if (!WasSelectionChanged)
				return Model;

			return Rooms.Where(x => x.IsSelected).ToList(x => x.Entity);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RoomsDialogViewModel(List<Rooms> model, bool setModel = true, object parent = null) : base(model, setModel, parent)
		{
			SelectAllCommand = new RelayCommand(() => Rooms.ForEach(x => x.IsSelected = true));
			UnselectAllCommand = new RelayCommand(() => Rooms.ForEach(x => x.IsSelected = false));
		}

		public string SelectedRoomsString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _selectedRoomsString; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_selectedRoomsString = value;
				RaisePropertyChanged("SelectedRoomsString");
			}
		}

		public System.Windows.Input.ICommand SelectAllCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
		public System.Windows.Input.ICommand UnselectAllCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnSelectedChanged(SelectableEntityViewModel<Rooms> entityVm)
		{
			WasSelectionChanged = true;

			SetSelectedRoomsString(Rooms.Where(x => x.IsSelected).ToList(x => x.Entity));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetSelectedRoomsString(List<Rooms> selectedRooms)
		{
			// Selecting none shows the same All text as selecting all; with five selected, three
			// abbreviations appear, joined by spaces and followed by ...
			if (selectedRooms.Count == RoomsHelper.RoomsCount || selectedRooms.Count == 0)
				SelectedRoomsString = ZenreVex.Properties.Common.All;
			else
			{
				SelectedRoomsString = selectedRooms.Take(3).AggregateToStr(x => x.ToAbbreviation(), " ");

				if (selectedRooms.Count > 3) SelectedRoomsString += "...";
			}
		}
	}
}
