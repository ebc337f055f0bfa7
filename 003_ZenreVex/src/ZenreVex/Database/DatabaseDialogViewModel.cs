/*
 * View model for a dialog that picks, or optionally creates, a database on a server. The
 * constructor builds a server connection, hooks its Connected event and starts connecting. Once
 * connected, LoadDependenciesAsync fills Databases with the names that pass the type check and the
 * optional filter, and preselects a name. OkCommand validates that name, may create the database
 * off the UI thread, and then raises DialogSuccess. The caller then reads DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common;

namespace ZenreVex.Database
{
	public partial class DatabaseDialogViewModel : ObservableObject, IDialogViewModel<DatabaseDialogResult>
	{
		private readonly DatabaseTypes _type;
		private readonly bool _allowCreateDatabase;
		private readonly IDatabaseFilter _filter;
		public event Action DialogSuccess;
		public event Action DialogCanceled;
		private string dialogResultDatabaseName;

		/// <summary>
		/// Builds a new result on every read from the current connection model and DatabaseName, so
		/// it reflects the latest choice.
		/// </summary>
		public DatabaseDialogResult DialogResult => new DatabaseDialogResult
		{
			ServerConnection = ServerConnection.GetModel(),
			DatabaseName = DatabaseName
		};

		public bool AllowCreateDatabase {
			get { return _allowCreateDatabase; }
		}

		private bool _isStartup;

		public bool IsStartUpDialog {
			get { return _isStartup; }
			set { _isStartup = value; }
		}

		private ServerConnectionViewModel _serverConnection;

		public ServerConnectionViewModel ServerConnection
		{
			get { return _serverConnection; }
			set
			{
				_serverConnection = value;
				RaisePropertyChanged(() => ServerConnection);
			}
		}

		private ObservableCollection<string> _databases;

		public ObservableCollection<string> Databases
		{
			get { return _databases; }
			set
			{
				_databases = value;
				RaisePropertyChanged(() => Databases);
			}
		}

		private string _databaseName;

		public string DatabaseName
		{
			get { return _databaseName; }
			set
			{
				_databaseName = value;
				RaisePropertyChanged(() => DatabaseName);
			}
		}

		private bool _isDatabasesLoaded;

		public bool IsDatabasesLoaded
		{
			get { return _isDatabasesLoaded; }
			set
			{
				_isDatabasesLoaded = value;
				RaisePropertyChanged(() => IsDatabasesLoaded);
			}
		}

		private string _errorMessage;

		public string ErrorMessage
		{
			get { return _errorMessage; }
			set
			{
				_errorMessage = value;
				RaisePropertyChanged(() => ErrorMessage);
			}
		}

		private bool _isCreatingDatabase;

		public bool IsCreatingDatabase
		{
			get { return _isCreatingDatabase; }
			set
			{
				_isCreatingDatabase = value;
				RaisePropertyChanged(() => IsCreatingDatabase);
			}
		}

		private bool _isLoadingDatabases;

		public bool IsLoadingDatabases
		{
			get { return _isLoadingDatabases; }
			set
			{
				_isLoadingDatabases = value;
				RaisePropertyChanged(() => IsLoadingDatabases);
			}
		}

		/// <summary>
		/// Each read of the property builds a new RelayCommand. Its can-execute delegate keeps OK
		/// disabled while loading, when the name is blank or the connection is down, and, when
		/// creation is not allowed, for any name outside the loaded list.
		/// </summary>
		public ICommand OkCommand => new RelayCommand(async () =>
		{
			var sc = ServerConnection.GetModel();
			// Rejects a blank name. For the TELVAREL3 type with creation allowed, it also rejects
			// a name that already exists on the server but fails
			// DatabaseService.IsCalsaLia3Database, showing the AlreadyExists message and keeping
			// the dialog open.
			if (string.IsNullOrWhiteSpace(DatabaseName) || await Task<bool>.Factory.StartNew(() =>
				    PgDatabaseHelper.DatabaseExists(DatabaseName, sc) && _type == DatabaseTypes.TELVAREL3 &&
				    AllowCreateDatabase && !DatabaseService.IsCalsaLia3Database(sc, DatabaseName)))
			{
				ErrorMessage = string.Format("Database \"{0}\" {1}", DatabaseName, Properties.Common.AlreadyExists);
				return;
			}

			if (_allowCreateDatabase &&
			    !await Task<bool>.Factory.StartNew(() => PgDatabaseHelper.DatabaseExists(DatabaseName, sc)))
			{
				// The flag stays set while creation runs and is cleared afterward, whether
				// creation succeeded or failed.
				IsCreatingDatabase = true;
				try
				{
					await CreateDatabaseAsync();
					IsCreatingDatabase = true;
					DialogSuccess();
				}
				catch (Exception e)
				{
					// On failure the exception message is shown and DialogSuccess is not raised,
					// so the user can correct the name.
					ErrorMessage = e.Message;
				}

				IsCreatingDatabase = false;
			}
			else
			{
				DialogSuccess();
			}
		}, () => !IsLoadingDatabases && !string.IsNullOrWhiteSpace(DatabaseName) && ServerConnection.IsConnected &&
		         (_allowCreateDatabase || Databases.Contains(DatabaseName)));

		public ICommand CancelCommand => new RelayCommand(() => DialogCanceled());

		public DatabaseDialogViewModel(string dialogResultDatabaseName, DatabaseTypes type, bool allowCreateDatabase,
			IDatabaseFilter filter) {
			this.dialogResultDatabaseName = dialogResultDatabaseName;
			_type = type;
			_allowCreateDatabase = allowCreateDatabase;
			_filter = filter;
			
			// The handler is attached before ConnectCommand runs, so a Connected event raised
			// during that call still triggers loading.
			ServerConnection = new ServerConnectionViewModel(new ServerConnection());
			ServerConnection.Connected += LoadDependenciesAsync;
			ServerConnection.ConnectCommand.Execute(null);
		}

		public async Task CreateDatabaseAsync()
		{
			var sc = ServerConnection.GetModel();
			// Existence is checked again just before creating and reported by throwing. OkCommand
			// catches the exception and shows it as ErrorMessage.
			if (await Task<bool>.Factory.StartNew(() => PgDatabaseHelper.DatabaseExists(DatabaseName, sc)))
				throw new InvalidOperationException(string.Format("{0} \"{1}\" {2}", Properties.Common.Database,
					DatabaseName, Properties.Common.AlreadyExists));

			await Task.Factory.StartNew(() => DatabaseService.CreateDatabase(sc, DatabaseName));
		}

		private async void LoadDependenciesAsync()
		{
			// While this flag is true, OkCommand's can-execute returns false.
			IsLoadingDatabases = true;
			var sc = ServerConnection.GetModel();
			
			List<string> allDatabases = await Task.Factory
				.StartNew(() => PgDatabaseHelper.GetAllDatabases(sc).ToList());
			
			// A null filter lets every database through, so only the type check applies.
			List<string> databases = await Task.Factory
				.StartNew(() => allDatabases.Where(x => DatabaseTypesHelper.VerifyAnyOfType(sc, x, _type) &&
				                                        (_filter == null ||
				                                         _filter.HitsFilter(sc, x))).ToList());
			
			Databases = databases.ToObservableCollection();
			
			// If the preferred name exists on the server but was filtered out, a numeric id is
			// appended to avoid a clash. For example, "Sales" might become "Sales48213".
			if (allDatabases.Contains(dialogResultDatabaseName) && !Databases.Contains(dialogResultDatabaseName))
				dialogResultDatabaseName += Math.Abs(IdHelper.GenerateUniqueId());
			
			// With creation allowed, the proposed new name is put first in the list so it can be
			// selected.
			if (_allowCreateDatabase)
				if (dialogResultDatabaseName != null && !Databases.Contains(dialogResultDatabaseName)) {
					// add result database name empty list for creation new database
					Databases.Insert(0, dialogResultDatabaseName);
				}

			// Prefers the proposed name. Otherwise it takes the first listed database, or null if
			// the list is empty.
			DatabaseName = dialogResultDatabaseName != null && Databases.Contains(dialogResultDatabaseName)
				? dialogResultDatabaseName
				: Databases.FirstOrDefault();

			IsLoadingDatabases = false;
			// Asks WPF to re-evaluate command can-execute states, since the flags above do not
			// notify commands themselves.
			CommandManager.InvalidateRequerySuggested();
		}
	}
}
