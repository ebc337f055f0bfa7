using ZenreVex.Model;

namespace ZenreVex.Packages
{
	public partial class StatChangesBuilder
	{
		/// <summary>Collects the changes of a stat read from the cells around the cursor on the table.</summary>
		public StatChangesBuilder(StatsTable table)
		{
			Changes = new StatChanges();
			Cursor = new StatsTableCursor { Table = table };
		}
	}
}
