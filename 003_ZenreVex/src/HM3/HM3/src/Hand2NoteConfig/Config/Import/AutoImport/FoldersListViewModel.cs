/*
 * Lets the user build and edit a list of folders by picking directories through the IFileDialogs
 * service obtained from Workflow. Adding wraps a new FolderModel holding the chosen path in a
 * FolderViewModel and appends it to the list. Changing replaces an existing entry's path. A null
 * result from the dialog leaves the list or the path as it was.
 */
namespace ZenreVex.Config
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Windows.Input;

  using global::Common;

  using ZenreVex.Common;
  using ZenreVex.Common.UndoRedo.Zenmenia;

  public partial class FoldersListViewModel : ListViewModel<FolderModel, FolderViewModel>
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnAddNewItemExecute()
    {
      var directoryDialog = Workflow.Get<IFileDialogs>();
      var path = directoryDialog.ChooseDirectory();

      if (path != null)
        this.AddItem(new FolderViewModel(new FolderModel { Path = path }));
    }
  }
  public class FolderViewModel : ViewModelBase<FolderModel>
  {
    private string path;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public FolderViewModel(FolderModel model, bool setModel = true, Object parent = null) : base(model, setModel, parent)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetModel(FolderModel model)
    {
      this.Path = model.Path;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override FolderModel GetModel(FolderModel model)
    {
      // Writes the path into the caller's model and returns that same instance.
      model.Path = this.Path;
      return model;
    }

    public string Path
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.path;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.path = value;
        this.RaisePropertyChanged("Path");
      }
    }

    public ICommand ChangeCommand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Each read of the property builds a fresh RelayCommand. The dialog opens only when the
        // command executes, and a null result keeps the current path.
        return new RelayCommand(() =>
        {
          var directoryDialog = Workflow.Get<IFileDialogs>();
          var path = directoryDialog.ChooseDirectory();

          if (path != null)
            this.Path = path;
        });
      }
    }
  }
}
