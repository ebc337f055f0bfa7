using System;
using Common;
using ZenreVex.Config;
using ZenreVex.Hud;

namespace ZenreVex.Import
{
	public partial class FindTableDynamic
	{
		/// <summary>
		/// Remembers the table of each hand the dynamic messages announce, for as long as auto import takes a hand
		/// for fresh; other hands' tables are looked for by their titles.
		/// </summary>
		public FindTableDynamic()
		{
			gameNumberToTableHwnd = new ExpirableDictionary<long, IntPtr>(TimeSpan.FromMinutes(ConfigAutoImport.I.FreshHandsPeriodMin));
			Workflow.EventAggregator.GetEvent<DynamicNewHandReceived>().Subscribe(OnDynamicMessagesSequenceProcessed);
		}
	}
}
