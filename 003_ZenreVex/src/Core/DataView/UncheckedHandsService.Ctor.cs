namespace ZenreVex.DataView
{
	using System.Collections.Generic;
	using global::Common;
	using ZenreVex.Import;
	using ZenreVex.Poker;

	public partial class UncheckedHandsService
	{
		/// <summary>
		/// No hand unchecked yet; each hand auto-imported is added to the unchecked hands of its players (AddToUnchecked decides which).
		/// </summary>
		public UncheckedHandsService()
		{
			dictionary = new Dictionary<NicknameRoom, List<ParseAndProcess.Hand>>();
			Locker = new object();
			Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(AddToUnchecked);
		}
	}
}
