using Common;

namespace ZenreVex.Database
{
	public partial class DatabaseDialogViewModel
	{
		/// <summary>The dialog the database dialog service opens: it tries the initial server at once and lists its
		/// databases of the allowed types each time a connection succeeds. It edits a copy of the initial server: the
		/// caller's connection (the program's own, from the config's database pages) stays as it was until the caller
		/// takes the dialog's result.</summary>
		public DatabaseDialogViewModel(ServerConnection initialServerConnection, string initialDatabase, DatabaseTypes allowedDatabaseTypes,
			bool allowCreateDatabase, bool isStartupDialog, IDatabaseFilter filter)
		{
			dialogResultDatabaseName = initialDatabase;
			_type = allowedDatabaseTypes;
			_allowCreateDatabase = allowCreateDatabase;
			_filter = filter;
			IsStartUpDialog = isStartupDialog;

			ServerConnection = new ServerConnectionViewModel((initialServerConnection ?? new ServerConnection()).CloneByProto());
			ServerConnection.Connected += LoadDependenciesAsync;
			ServerConnection.ConnectCommand.Execute(null);
		}
	}
}
