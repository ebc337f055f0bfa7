using Common;
using Common.ObjectCopier;

namespace ZenreVex.Common
{
  public partial class FactoryWithDialogs<T>
  {
    public FactoryWithDialogs(IObjectCopier objectCopier, bool toCreateBaseObject)
      : base(objectCopier, toCreateBaseObject)
    {
      MultiEntityDialogService = Workflow.Get<IMultiEntityDialogService>();
    }
  }
}
