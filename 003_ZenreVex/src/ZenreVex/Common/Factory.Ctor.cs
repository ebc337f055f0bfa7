using Common;
using Common.ObjectCopier;

namespace ZenreVex.Common
{
  public partial class Factory<T>
  {
    public Factory(IObjectCopier objectCopier, bool toCreateBaseObject)
    {
      IObjectCopier = objectCopier;
      ToCreateBaseObject = toCreateBaseObject;
      Repository = Workflow.Get<Repository<T>>();
    }
  }
}
