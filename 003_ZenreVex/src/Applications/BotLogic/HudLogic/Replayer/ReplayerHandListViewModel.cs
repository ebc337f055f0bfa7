/*
 * Backs the replayer's hand list. It keeps the selected hand and its index in step and raises
 * SelectedHandChanged with the selected item's model when the selection changes. It also exposes
 * commands to remove, mark, export, filter and step through hands. Navigation, removal and
 * filtering all end in the SelectedHand setter. The isRemovingHand flag makes that setter ignore
 * writes while a hand is being removed. The isUpdatingMarkedState flag makes the marked-state
 * callbacks skip updates made while this view model marks or unmarks a hand itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common;
using ZenreVex.Database;
using ZenreVex.DataView;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Replayer
{
	public partial class ReplayerHandListViewModel
		: ObservableObject, IReplayerHandListNavigationStateProvider, IReplayerHandListNavigationObserver
	{
		/// <summary>
		/// Position of selectedHand in Hands, or -1 when none; the next/previous checks and
		/// OnNextHand/OnPreviousHand step from this value.
		/// </summary>
		private int selectedIndex;
		private bool isUpdatingMarkedState, isExporting, isRemovingHand;
		private readonly IMarkedHandsProvider markedHandsProvider;

		private List<HandIdViewProps> handIds;

		private ReplayerHandsCollection hands;
		private ReplayerHandListItemViewModel selectedHand;

		public event Action<ReplayerHandListItem> SelectedHandChanged;

        public ReplayerHandsCollection Hands
        {
            get => hands;
            set
            {
                hands = value;
                RaisePropertyChanged(nameof(Hands));
            }
        }

        public ReplayerHandListItemViewModel SelectedHand
		{
			get => selectedHand;
			set
			{
				// Selection pushed while RemoveAt runs is dropped, so RemoveSelectedHandExecute
				// alone chooses the new selection afterwards.
				if (isRemovingHand) return;
				if (value == null) throw new InvalidOperationException("SelectedHand can't be null");
				// The event fires only on a real change, but the property notification is raised
				// on every assignment.
				var selectionChanged = selectedHand != value;
				selectedHand = value;
				selectedIndex = Hands.IndexOf(value);
				if (selectionChanged) IssueSelectedHandChanged();
				RaisePropertyChanged(nameof(SelectedHand));
			}
		}

		public ICommand RemoveSelectedHandCommand { get; set; }
		public ICommand MarkSelectedHandCommand { get; set; }
		public ICommand UnmarkSelectedHandCommand { get; set; }
		public ICommand ExportAllHandsCommand { get; set; }

		public ICommand NextHandCommand { get; set; }
		public ICommand PreviousHandCommand { get; set; }

		public ICommand ShowSelectedHandHistoryCommand { get; set; }

		public ICommand FilterHandsByCurrentTableCommand { get; set; }
		public ICommand ClearFilterCommand { get; set; }

		public void RemoveSelectedHandExecute()
		{
			// This should tech. be executed only if there are 2 or more hands,
			// because 1 hand case is handled by separate view.
			if (SelectedHand == null) return;

			// Removal goes by the list position of the selected item rather than by reference.
			var index = Hands.IndexOf(SelectedHand);
			if (index == -1) return;

			isRemovingHand = true;
			Hands.RemoveAt(index);
			isRemovingHand = false;

			// Keeps the same position or steps back one: removing index 4 of 5 hands leaves 4, so
			// Min(4, 3) selects the new last hand; removing index 1 of 5 selects the hand that
			// moved into index 1.
			if (Hands.Count > 0) SelectedHand = Hands[Math.Min(index, Hands.Count - 1)];
		}

		public void MarkSelectedHandExecute()
		{
			// While the flag is set, UpdateMarkedState and UpdateUnmarkedState return early for
			// any callback arriving during the provider call.
			isUpdatingMarkedState = true;
			if (SelectedHand != null)
			{
				SelectedHand.IsMarked = true;
				markedHandsProvider.Mark(SelectedHand.Model.Hand);
			}
			isUpdatingMarkedState = false;
		}

		public void UnmarkSelectedHandExecute()
		{
			isUpdatingMarkedState = true;
			if (SelectedHand != null)
			{
				SelectedHand.IsMarked = false;
				markedHandsProvider.Unmark(SelectedHand.Model.Hand);
			}
			isUpdatingMarkedState = false;
		}

		public void ShowSelectedHandHistoryExecute()
		{
			if (SelectedHand != null)
			{
				Workflow.GetOrThrow<IShowHandHistoryService>()
					.ShowHandHistory(SelectedHand.Model.Hand.HHString, true);
			}
		}

		public async void ExportAllHandsExecute()
		{
			if (Hands.Count <= 0) return;

			// CanExecuteExportAllHands stays false until the dialog task completes.
			isExporting = true;
			await new ExportHandsHelper().ExportWithDialog(
				handIds.Select(x => x.HandId), false);
			isExporting = false;
		}

		private async void FilterHandsByCurrentTableExecute()
		{
			if (SelectedHand.Model.Hand == null) return;

			await Hands.ApplyFilter(new ReplayerHandListFilter()
			{
				FilterByTable = true,
				TableFilterHand = SelectedHand.Model.Hand
			});

			// Keeps the previously selected game selected if it survived the filter; otherwise
			// falls back to the first filtered hand.
			SelectedHand = Hands.FirstOrDefault(IsSelectedHand)
				?? Hands.FirstOrDefault();
		}

		private async void ClearFilterExecute()
		{
			await Hands.ClearFilter();

			SelectedHand = Hands.FirstOrDefault();
		}

		public void OnSelectedHandChanged(ReplayerHandListItemViewModel hand)
		{
			SelectedHand = hand;
			selectedIndex = hand != null ? Hands.IndexOf(hand) : -1;
		}

		private void IssueSelectedHandChanged()
		{
			SelectedHandChanged?.Invoke(SelectedHand.Model);
		}

		private void UpdateMarkedState(Hand hand)
		{
			if (isUpdatingMarkedState) return;

			var item = FindHand(hand);
			if (item == null) return;

			item.IsMarked = true;
		}

		private void UpdateUnmarkedState(Hand hand)
		{
			if (isUpdatingMarkedState) return;

			var item = FindHand(hand);
			if (item == null) return;

			item.IsMarked = false;
		}

		private ReplayerHandListItemViewModel FindHand(ReplayerHandListItem model)
		{
			return Hands.FirstOrDefault(x => x.Model == model);
		}

		/// <summary>
		/// Matches on GameNumber and Room rather than reference, so a Hand instance from another
		/// source still finds its list item.
		/// </summary>
		private ReplayerHandListItemViewModel FindHand(Hand hand)
		{
			return Hands.FirstOrDefault(x =>
				x.Model.Hand.GameNumber == hand.GameNumber && x.Model.Hand.Room == hand.Room);
		}

		private ReplayerHandListItemViewModel FindHand(int handId)
		{
			return Hands.FirstOrDefault(x => x.Model.Hand.IdInDatabase == handId);
		}

		/// <summary>
		/// With 3 hands and selectedIndex 2, 3 &gt; 3 is false, so there is no next hand; with
		/// selectedIndex -1, the first hand counts as next.
		/// </summary>
		public bool IsNextHandAvailable => Hands.Count > selectedIndex + 1;

		public bool IsPreviousHandAvailable => Hands.Count > 0 && selectedIndex > 0;

		/// <summary>
		/// Callers check IsPreviousHandAvailable first, since the decremented index is used
		/// directly as a list position.
		/// </summary>
		public void OnPreviousHand()
		{
			selectedIndex--;
			OnSelectedHandChanged(Hands[selectedIndex]);
		}

		public void OnNextHand()
		{
			selectedIndex++;
			OnSelectedHandChanged(Hands[selectedIndex]);
		}

		/// <summary>
		/// Removal needs at least two hands, so the list is never emptied by this command.
		/// </summary>
		private bool CanExecuteRemoveSelectedHand() => SelectedHand != null && Hands.Count > 1;

		private bool CanExecuteMarkSelectedHand() => SelectedHand != null && !SelectedHand.IsMarked;

		private bool CanExecuteUnmarkSelectedHand() => SelectedHand != null && SelectedHand.IsMarked;

		private bool CanExecuteShowSelectedHand() => SelectedHand != null;

		private bool CanExecuteExportAllHands() => Hands.Count > 0 && !isExporting;

		private bool CanExecuteNextHand() => Hands.Count > selectedIndex + 1;

		private bool CanExecutePreviousHand() => Hands.Count > 0 && selectedIndex > 0;

		private bool CanExecuteFilterHandsByCurrentTable() => Hands.Count > 0 && SelectedHand != null;

		/// <summary>
		/// The null-conditional keeps the command disabled before Hands is assigned.
		/// </summary>
		private bool CanExecuteClearFilter() => Hands?.Filter != null;

		private bool IsSelectedHand(ReplayerHandListItemViewModel hand)
		{
			// Compares game number only, not room as FindHand(Hand) does.
			return hand.Model.Hand.GameNumber == SelectedHand.Model.Hand.GameNumber;
		}
    }
}
