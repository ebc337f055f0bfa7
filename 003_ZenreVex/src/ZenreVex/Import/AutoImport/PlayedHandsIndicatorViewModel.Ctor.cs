using System.Windows.Threading;
using Common;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Import
{
	public partial class PlayedHandsIndicatorViewModel
	{
		/// <summary>Counts the hero's auto-imported hands (on the UI thread, where its timer runs).</summary>
		public PlayedHandsIndicatorViewModel()
		{
			timerUpdate = new DispatcherTimer();
			Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(OnHandAutoImported, ThreadOption.UIThread, false, null);
		}
	}
}
