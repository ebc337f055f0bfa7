/*
 * Wraps Factory creation, loading and deletion in user dialogs: a name prompt seeded with a free
 * default name, a search dialog, and a confirmation before deleting.
 */
using Common;
using ZenreVex.Properties;
using System.Windows;

namespace ZenreVex.Common
{
  public partial class FactoryWithDialogs<T> : Factory<T> where T : MultiEntity, new()
  {
    IMultiEntityDialogService MultiEntityDialogService;

    public T CreateWithDialog()
    {
      string name = MultiEntityDialogService.ShowNewNameDialog<T>(MultiEntityHelper.CreateNewUniqueName<T>());
      // A null name means the dialog was cancelled, and the method then returns null.
      if (name != null)
        return CreateObject(name);

      return default(T);
    }

    public T LoadByDialog()
    {
      return MultiEntityDialogService.ShowSearchDialog<T>();
    }

    public bool DeleteWithDialog(T obj)
    {
      // Base entities can be deleted only when the global config allows base entities.
      if (obj.IsBase && !GlobalConfig.AllowCreateBaseEntities)
      {
        Workflow.Get<IMessageDialogService>().ShowOkDialog(ZenreVex.Properties.Common.YouCantDeleteBase + " " + obj.GetEntityTypeName<T>());
        return false;
      }

      // Only Yes deletes. No and Cancel both return false.
      if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(ZenreVex.Properties.Common.AreYouSureDelete + " \"" + obj.Name + "\"?") == MessageBoxResult.Yes)
      {
        Workflow.Get<Repository<T>>().RemoveAndDeleteObject(obj);
        return true;
      }
      return false;
    }
  }
}
