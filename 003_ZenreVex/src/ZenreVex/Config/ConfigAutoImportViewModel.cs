/*
 * Connects a ConfigAutoImport model to bindable properties for a settings view. SetModel copies
 * model values into properties that raise change notifications, and GetModel writes them back into
 * the model passed in and returns it. Folder paths are wrapped as FolderModel objects inside a
 * FoldersListViewModel on the way in and turned back into plain strings on the way out. Side
 * tracker settings are written back, and the model's side tracker service reset, only when the
 * flag, database name or connection differ from the model. ChangeSideDatabaseCommand fills the
 * name and connection from a database dialog.
 */
namespace ZenreVex.Config
{
  using System;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Windows.Input;

  using global::Common;

  using Database;

  using ZenreVex.Common.UndoRedo.Zenmenia;

  public class ConfigAutoImportViewModel : ConfigViewModelBase<ConfigAutoImport>
  {
    private FoldersListViewModel autoImportFolders;
    private FolderViewModel      archiveDirectory;
    private bool                 enableArchive;
    private bool                 enableImportFromSideTracker;
    private string               sideDatabaseName;

    public ServerConnection SideServerConnection;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ConfigAutoImportViewModel(ConfigAutoImport model, bool setModel = true, Object parent = null)
      : base(model, setModel, parent)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetModel(ConfigAutoImport model)
    {
      this.SideDatabaseName = model.SideDatabaseName;

      // Each path string becomes a FolderModel, and each SetModel call creates a fresh
      // UndoRedoManager for the list.
      this.AutoImportFolders = new FoldersListViewModel(model.AutoImportFolders.Select(x => new FolderModel { Path = x }).ToList(), new UndoRedoManager());

      this.ArchiveDirectory = new FolderViewModel(new FolderModel { Path = model.ArchiveDirectory });

      this.EnableArchive = model.EnableArchive;

      this.EnableImportFromSideTracker = model.EnableImportFromSideTracker;

      // A null connection in the model is replaced by a new ServerConnection, so the view model
      // holds a non-null connection after SetModel.
      SideServerConnection = model.SideServerConnection ?? new ServerConnection();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override ConfigAutoImport GetModel(ConfigAutoImport model)
    {
      model.AutoImportFolders = this.AutoImportFolders.GetModel().Select(x => x.Path).ToList();

      model.ArchiveDirectory = this.ArchiveDirectory.GetModel().Path;

      model.EnableArchive = this.EnableArchive;

      // Comparing first means ResetSideTrackerService runs only on a real change; for example,
      // toggling the flag alone with the same name and connection still triggers the reset.
      if (model.EnableImportFromSideTracker != this.EnableImportFromSideTracker ||
          model.SideDatabaseName != this.SideDatabaseName || !Equals(model.SideServerConnection, this.SideServerConnection))
      {
        model.EnableImportFromSideTracker = this.EnableImportFromSideTracker;

        model.SideDatabaseName = this.SideDatabaseName;

        model.SideServerConnection = this.SideServerConnection;

        model.ResetSideTrackerService();
      }

      // This checks the view model's name but the model's connection, after the copy above. A name
      // of "  " forces the model's flag to false while the view model's flag stays true.
      if (string.IsNullOrWhiteSpace(SideDatabaseName) || model.SideServerConnection == null)
        model.EnableImportFromSideTracker = false;

      return model;
    }

    public FoldersListViewModel AutoImportFolders
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.autoImportFolders;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.autoImportFolders = value;
        this.RaisePropertyChanged("AutoImportFolders");
      }
    }
    public FolderViewModel ArchiveDirectory
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.archiveDirectory;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.archiveDirectory = value;
        this.RaisePropertyChanged("ArchiveDirectory");
      }
    }

    public bool EnableArchive
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.enableArchive;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.enableArchive = value;
        this.RaisePropertyChanged("EnableArchive");
      }
    }

    public bool EnableImportFromSideTracker
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.enableImportFromSideTracker;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.enableImportFromSideTracker = value;
        this.RaisePropertyChanged("EnableImportFromSideTracker");
      }
    }

    public string SideDatabaseName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.sideDatabaseName;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.sideDatabaseName = value;
        this.RaisePropertyChanged("SideDatabaseName");
      }
    }

    public ICommand ChangeSideDatabaseCommand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // A new RelayCommand is built on every get, and it can execute only while
        // EnableImportFromSideTracker is true.
        return new RelayCommand(() =>
        {
          var connection = Workflow.Get<IDatabaseDialogService>().ShowDialog(this.SideServerConnection, DatabaseTypes.HM1 | DatabaseTypes.HM2 | DatabaseTypes.PT4, this.SideDatabaseName, false, false, null);
          // A null result from the dialog leaves both the name and the connection unchanged.
          if (connection != null)
          {
            this.SideDatabaseName = connection.DatabaseName;
            this.SideServerConnection = connection.ServerConnection;
          }
        }, () => this.EnableImportFromSideTracker);
      }
    }

  }
}
