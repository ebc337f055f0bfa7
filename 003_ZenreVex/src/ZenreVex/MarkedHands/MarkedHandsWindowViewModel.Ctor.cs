using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Common;
using Microsoft.Practices.Prism.Events;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.MarkedHands
{
	public partial class MarkedHandsWindowViewModel
	{
		/// <summary>
		/// The list of the marked hands. A hand unmarked leaves the list and goes on the undo stack; undo marks it again,
		/// which brings it back to the top of the list.
		/// </summary>
		public MarkedHandsWindowViewModel()
		{
			_markedHandsProvider = Workflow.Get<IMarkedHandsProvider>();
			_undoStack = new List<Hand>();
			MarkedHands = new ObservableCollection<Hand>();

			Workflow.EventAggregator.GetEvent<global::ZenreVex.MarkedHands.HandUnmarked>().Subscribe(HandMarked, ThreadOption.UIThread, false, null);
			Workflow.EventAggregator.GetEvent<global::ZenreVex.MarkedHands.HandMarked>().Subscribe(HandUnmarked, ThreadOption.UIThread, false, null);

			Task.Run(UpdateMarkedHands);
		}
	}
}
