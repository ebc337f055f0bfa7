/*
 * Finds the first unused default name in T's repository and maps entity types to display names,
 * supporting only Filter.
 */
using System;
using System.Linq;
using Common;

namespace ZenreVex.Common
{
  public class MultiEntityHelper
  {
    public static string CreateNewUniqueName<T>() where T : MultiEntity
    {
      var repository = Workflow.Get<Repository<T>>();

      var startName = "new name";
      var finalName = startName;
      var num = 0;
      // Appends 1, 2 and so on with no space: if "new name" and "new name1" exist, the result is
      // "new name2".
      while (repository.ListObjects.Any(x => x.Name == finalName))
      {
        num++;
        finalName = startName + num;
      }

      return finalName;
    }

    public static string GetEntityName<T>()
    {
      if (typeof(T) == typeof(Model.Filter))
        return "Filter";

      throw new NotImplementedException(typeof(T).ToString());
    }
  }
}
