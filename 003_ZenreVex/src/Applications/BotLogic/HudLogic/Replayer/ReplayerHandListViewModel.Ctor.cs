using System.Collections.Generic;
using Common;
using ZenreVex.Database;
using ZenreVex.DataView;
using ZenreVex.MarkedHands;

namespace ZenreVex.Replayer
{
	public partial class ReplayerHandListViewModel
	{
		/// <summary>
		/// The replayer's list of the hands given by their ids (loaded lazily as the list scrolls; the already
		/// loaded ones shown at once), following the marks set on hands elsewhere.
		/// </summary>
		public ReplayerHandListViewModel(List<HandIdViewProps> handIds, List<ReplayerHandListItemViewModel> loadedHands = null)
		{
			markedHandsProvider = Workflow.GetOrThrow<IMarkedHandsProvider>();
			this.handIds = handIds;
			Hands = new ReplayerHandsCollection(handIds, loadedHands);

			RemoveSelectedHandCommand = new RelayCommand(RemoveSelectedHandExecute, CanExecuteRemoveSelectedHand);
			MarkSelectedHandCommand = new RelayCommand(MarkSelectedHandExecute, CanExecuteMarkSelectedHand);
			UnmarkSelectedHandCommand = new RelayCommand(UnmarkSelectedHandExecute, CanExecuteUnmarkSelectedHand);
			ExportAllHandsCommand = new RelayCommand(ExportAllHandsExecute, CanExecuteExportAllHands);
			NextHandCommand = new RelayCommand(OnNextHand, CanExecuteNextHand);
			PreviousHandCommand = new RelayCommand(OnPreviousHand, CanExecutePreviousHand);
			ShowSelectedHandHistoryCommand = new RelayCommand(ShowSelectedHandHistoryExecute, CanExecuteShowSelectedHand);
			FilterHandsByCurrentTableCommand = new RelayCommand(FilterHandsByCurrentTableExecute, CanExecuteFilterHandsByCurrentTable);
			ClearFilterCommand = new RelayCommand(ClearFilterExecute, CanExecuteClearFilter);

			Workflow.EventAggregator.GetEvent<HandMarked>().Subscribe(UpdateMarkedState);
			Workflow.EventAggregator.GetEvent<HandUnmarked>().Subscribe(UpdateUnmarkedState);
		}
	}
}
