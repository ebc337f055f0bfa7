using Common;
using ZenreVex.Database;
using ZenreVex.Import;

namespace ZenreVex.Config
{
	public partial class ConfigDatabaseViewModel
	{
		/// <summary>The database page: the database the program works with now; changing it waits for the manual import.</summary>
		public ConfigDatabaseViewModel()
		{
			importState = Workflow.Get<ImportStateProvider>();
			DatabaseName = ConfigDbServer.I.DatabaseName;
		}
	}
}
