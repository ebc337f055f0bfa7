using Common;
using ZenreVex.Import;

namespace ZenreVex.Hud
{
	public partial class ZoomTablesProvider
	{
		/// <summary>
		/// Remembers the zoom tables of the hands auto imported (their windows found by the registered IFindTable).
		/// </summary>
		public ZoomTablesProvider()
		{
			findTable = Workflow.Get<IFindTable>();
			Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(OnHandParsed);
		}
	}
}
