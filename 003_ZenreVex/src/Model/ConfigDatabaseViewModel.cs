/*
 * Lets the user switch to another database. The command opens the database dialog with the current
 * server connection and database name. If the user picks a different host, port or database name,
 * it launches SwitchDatabase.exe with the new connection details as quoted positional arguments
 * and then shuts the application down.
 */
using System.Text;
using Npgsql;
using System.Windows;
using System.Windows.Input;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Import;
using Common;

namespace ZenreVex.Config
{
	public partial class ConfigDatabaseViewModel : ObservableObject
	{
		string databaseName;
		ImportStateProvider importState;

		public string DatabaseName
		{
			get { return databaseName; }
			set
			{
				databaseName = value;
				RaisePropertyChanged(nameof(DatabaseName));
			}
		}

		/// <summary>
		/// A new RelayCommand is created on every read, and it is disabled while a manual import is
		/// running.
		/// </summary>
		public ICommand ChangeDatabaseCommand => new RelayCommand(ChangeDatabase, () => !importState.IsManualImportRunning);

		void ChangeDatabase()
		{
			DatabaseDialogResult result;
			result = Workflow.Get<IDatabaseDialogService>().ShowDialog(ConfigDbServer.I.ServerConnection, DatabaseTypes.TELVAREL3, DatabaseName, false, true, null);

			if (result == null)
				return;
			// Only host, port and database name are compared, so changing just the user or
			// password does not restart anything.
			if (result.DatabaseName == DatabaseName && result.ServerConnection.Host == ConfigDbServer.I.ServerConnection.Host && result.ServerConnection.Port == ConfigDbServer.I.ServerConnection.Port)
				return;

			System.Diagnostics.Process.Start("SwitchDatabase.exe", $"{QuoteArgument(result.ServerConnection.Host)} {result.ServerConnection.Port} {QuoteArgument(result.ServerConnection.User)} {QuoteArgument(result.ServerConnection.Password)} {QuoteArgument(result.DatabaseName)}");
			ApplicationHelper.ShutDown();
		}

		/// <summary>
		/// Quotes a value for Windows command-line parsing. A run of backslashes is doubled, plus
		/// one more, when it comes before a quote, and is doubled before the closing quote. For
		/// example, a\"b becomes "a\\\"b".
		/// </summary>
		static string QuoteArgument(string value)
		{
			// Null or empty becomes "", so the argument still holds its position.
			if (string.IsNullOrEmpty(value))
				return "\"\"";

			var builder = new StringBuilder("\"");
			int backslashes = 0;
			foreach (char ch in value)
			{
				if (ch == '\\')
				{
					backslashes++;
					continue;
				}
				builder.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
				backslashes = 0;
				builder.Append(ch);
			}
			builder.Append('\\', backslashes * 2);
			builder.Append('"');
			return builder.ToString();
		}
	}
}
