/*
 * Keeps a bindable list of hands in step with marking. Marking a hand pushes it onto an undo list
 * and drops it from the bindable list. Unmarking takes it off the undo list and puts it back at
 * the top. Undo passes the newest undo entry to the provider's Mark.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.MarkedHands
{
	public partial class MarkedHandsWindowViewModel : ObservableObject
	{
		private IMarkedHandsProvider _markedHandsProvider;
		private List<Hand> _undoStack;

		private ObservableCollection<Hand> _markedHands;
		public ObservableCollection<Hand> MarkedHands
		{
			get { return _markedHands; }
			set
			{
				_markedHands = value;

				RaisePropertyChanged("MarkedHands");
			}
		}

		public ICommand UndoCommand
		{
			get { return new RelayCommand(Undo, CanUndo); }
		}

		private void UpdateMarkedHands()
		{
			// Each hand is added through DispatcherHelper at background priority rather than
			// directly.
			_markedHandsProvider.GetMarkedHands().ForEach(h => InvokeAddMarkedHand(h));
		}

		private void InvokeAddMarkedHand(Hand x)
		{
			DispatcherHelper.Invoke(() => MarkedHands.Add(x), System.Windows.Threading.DispatcherPriority.Background);
		}

		private void HandMarked(Hand hand)
		{
			_undoStack.Add(hand);

			// Hands match on GameNumber and Room together, so every entry for that hand leaves the
			// list, not only this instance.
			MarkedHands.RemoveAll(x => x.GameNumber == hand.GameNumber && x.Room == hand.Room);
		}

		private void HandUnmarked(Hand hand)
		{
			_undoStack.RemoveAll(x => x.GameNumber == hand.GameNumber && x.Room == hand.Room);

			MarkedHands.Insert(0, hand);
		}

		private void Undo()
		{
			// Last() throws on an empty list, so CanUndo gates the command until the undo list has
			// an entry.
			_markedHandsProvider.Mark(_undoStack.Last());
		}

		private bool CanUndo()
		{
			return _undoStack.Count > 0;
		}
	}
}
