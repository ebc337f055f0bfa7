/*
 * Creates or clones entities of type T, adds each to the repository, saves it and publishes a
 * creation or clone event. Outside test mode a new object gets a fresh id, a name and the
 * factory's base flag. In test mode CreateObject stores the template as given.
 */
using Common;
using Common.ObjectCopier;
using System;
using System.Linq;

namespace ZenreVex.Common
{
  public partial class Factory<T> where T : MultiEntity
  {
    protected Repository<T> Repository;

    protected IObjectCopier IObjectCopier;

    protected readonly bool ToCreateBaseObject;

    public T CreateObject() => CreateObject("new name");

    public virtual T CreateObject(string newName)
    {
      return CreateObject((T)Activator.CreateInstance(typeof(T)), newName);
    }

    public virtual T CreateObject(T template, string newName = null)
    {
      if (App.IsTest)
      {
      }
      else
      {
        // A non-blank name is made unique against every name in the repository. A null name keeps
        // the template's own name at the assignment below.
        if (!string.IsNullOrWhiteSpace(newName))
        {
          newName = UniqueNameHelper.CreateNewName(newName,
            Repository.ListObjects.Select(x => x.Name).ToList());
        }
        template.Id = IdHelper.GenerateUniqueId();
        template.Name = newName ?? template.Name;
        template.IsBase = ToCreateBaseObject;
      }

      Repository.AddObject(template);//if we don't add and save new object here, it can contain an incorrect data

      Repository.SaveObject(template);

      Workflow.EventAggregator.GetEvent<MultiEntityCreated<T>>().Publish(template);

      return template;
    }

    public virtual T CloneObject(T obj2clone)
    {
      // Passes the source's own name, which is not made unique here, so the clone shares it.
      return CloneObject(obj2clone.Name, obj2clone);
    }

    public virtual T CloneObject(string newName, T obj2clone)
    {
      return CloneObject(newName, obj2clone, true);
    }

    public virtual T CloneObject(string newName, T obj2clone, bool toSave)
    {
      T oClonedObject = null;

      if (App.IsTest)
      {
      }
      else
      {
        var objectCopier = new ObjectCopierProto();

        oClonedObject = IObjectCopier.Clone(obj2clone);
        oClonedObject.Id = IdHelper.GenerateUniqueId();
        oClonedObject.Name = newName ?? oClonedObject.Name;
        oClonedObject.IsBase = ToCreateBaseObject;
        // The directory is copied explicitly from the source after cloning.
        oClonedObject.PathDirectory = obj2clone.PathDirectory;
      }

      Repository.AddObject(oClonedObject);

      // With toSave false the clone is only added to the repository, yet the clone event is still
      // published.
      if (toSave)
      {
        Repository.SaveObject(oClonedObject);
      }

      Workflow.EventAggregator.GetEvent<MultiEntityCloned<T>>().Publish(new MultiEntityClonedEventArgs<T>(obj2clone, oClonedObject));

      return oClonedObject;
    }
  }
}
