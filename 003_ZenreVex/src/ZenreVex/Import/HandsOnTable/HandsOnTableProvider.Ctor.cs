using Common;

namespace ZenreVex.Import
{
	public partial class HandsOnTableProvider
	{
		/// <summary>Keeps the hero's hands auto-imported by the table they were played on.</summary>
		public HandsOnTableProvider()
		{
			Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(ProcessNewHand);
		}
	}
}
