/*
 * Keeps every entity of one type in memory, indexed by Id in a dictionary and also held in a list,
 * with one file per entity in a directory. Load scans that directory for both locked and plain
 * files, and the add, remove and save methods keep the dictionary and list in step and publish
 * saved or deleted events. File paths are built from directory, name, Id and extension, and the
 * bin methods move those files to and from a separate bin directory. Load and the lookups assume
 * the directory, extension, save/load service, dictionary and list fields have been assigned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using static Common.Workflow;
using Gurock.SmartInspect;
using ZenreVex.Model;

/// <summary>
/// Storage for userpanels/pdapanels/reports/sizings and other entities
/// typeless, just by name
/// </summary>
namespace ZenreVex.Common
{
    public partial class Repository<T> where T : MultiEntity
    {
        private string _directory;
        private readonly string _directoryInBin;
        private string _extension;

        private ISaveLoadObjectService _saveLoader;

        /// <summary>
        /// Holds the same entities as ListObjects: the dictionary serves lookups by Id, the list
        /// serves enumeration, and each mutating method below updates both.
        /// </summary>
        public Dictionary<int, T> DicId_Object;
        public List<T> ListObjects;

        /// <summary>
        /// Taken only by SaveObject and ListObjectsThreadSafe; the add and remove methods run
        /// without it.
        /// </summary>
        public object _lockObject = new object();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Repository<T> Load(bool includeSubFolders, Session log = null)
        {
            string extentionLocked = PathsProvider.GetExtensionLocked<T>();
            DirectoryHelper.CreateIfNotExists(_directory);

            // Union drops duplicate paths, so a file matching both patterns is loaded once.
            IEnumerable<string> fileNames = Directory.GetFiles(_directory, "*" + extentionLocked, includeSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Union(Directory.GetFiles(_directory, "*" + _extension, includeSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));

            foreach (string fileName in fileNames)
            {
                try
                {
                    T newObject = TryLoadObject(fileName);
                    if (newObject == null)
                    {
                        log?.LogWarning($"Can't load {fileName}");
                        continue;
                    }

                    // Records the folder the file was found in, so an entity found in a subfolder
                    // is saved back there rather than to the root directory.
                    newObject.PathDirectory = DirectoryHelper.GetDirectoryAbsolutePath(fileName);

                    //ID of each entity should be unique
                    if (DicId_Object.ContainsKey(newObject.Id) || newObject.Id == 0)
                    {
                        continue;
                    }

                    AddObject(newObject);
                }
                catch (FileLoadException)
                {
                    log?.LogWarning($"FileLoadException while loading {fileName}");
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                    log?.LogWarning($"CryptographicException while loading {fileName}");
                }
            }

            return this;
        }

        public T AddObject(T obj)
        {
            if (string.IsNullOrWhiteSpace(obj.PathDirectory))
            {
                obj.PathDirectory = _directory;
            }

            // Dictionary.Add throws on a duplicate Id before the list is touched, so the two
            // collections stay in step.
            DicId_Object.Add(obj.Id, obj);
            ListObjects.Add(obj);
            
            return obj;
        }
        
        /// <summary>
        /// Saves even when an entity with this Id is already stored; in that case the stored
        /// instance stays and only the file is written from obj.
        /// </summary>
        public void AddAndSave(T obj)
        {
            AddObjectIfNotExists(obj);
            SaveObject(obj);
        }
        
        public void AddObjectIfNotExists(T obj)
        {
            if (!DicId_Object.ContainsKey(obj.Id))
            {
                AddObject(obj);
            }
        }

        public bool RemoveObject(T obj)
        {
            // Returns true if obj left either collection, and the deleted event is published once
            // in that case.
            bool removed = false;
            if (DicId_Object.ContainsKey(obj.Id))
            {
                DicId_Object.Remove(obj.Id);
                removed = true;
            }

            if (ListObjects.Contains(obj))
            {
                ListObjects.Remove(obj);
                removed = true;
            }

            if (removed)
            {
                EventAggregator.GetEvent<MultiEntityDeleted<T>>().Publish(obj);
            }

            return removed;
        }

        public bool RemoveAndDeleteObject(T obj)
        {
            // The non-short-circuit & makes sure the object is removed from memory even when no
            // file exists; the result is true only if both steps succeed.
            return DeleteFile(obj) & RemoveObject(obj);
        }

        public virtual void SaveObject(T obj)
        {
            lock (_lockObject)
            {
                // Locked entities go through LockedObjectHelper; others are written by name and
                // Id, falling back to the repository directory when PathDirectory is null.
                if (obj.IsLocked)
                {
                    LockedObjectHelper.SaveLockedEntity(obj, obj.PathDirectory);
                }
                else
                {
                    SavingByNameIdService.SaveObject(obj.Id, obj.Name, this._extension, obj.PathDirectory ?? this._directory, obj, this._saveLoader);
                }
                EventAggregator.GetEvent<MultiEntitySaved<T>>().Publish(obj);
            }
        }
   
        public T TryLoadObject(string path)
        {
            // The file extension alone decides whether the locked or the plain loader reads the
            // file; the plain loader's result may be null.
            if (path.EndsWith(PathsProvider.GetExtensionLocked<T>()))
            {
                return LockedObjectHelper.LoadLockedEntity<T>(path);
            }
            return this._saveLoader.TryLoadObject<T>(path);
        }

        public T GetByIdOrThrow(int id)
        {
            T result = GetById(id);
            if (result == null)
            {
                throw new InvalidOperationException( $"{typeof(T).Name} with id {id} not found" );
            }

            return result;
        }

        public virtual T GetById(int id)
        {
            T res = null;
            this.DicId_Object.TryGetValue(id, out res);

            return res;
        }

        public virtual T FindOrThrow(string name)
        {
            T result = GetByName(name);
            if (result == null)
            {
                throw new InvalidOperationException($"{typeof(T).Name} with name \"{name}\" not found in repository");
            }

            return result;
        }

        public virtual T GetByName(string name)
        {
            // Returns the first match in dictionary enumeration order, or null when no entity has
            // this name.
            foreach (T obj in this.DicId_Object.Values.Where(obj => obj.Name == name))
            {
                return obj;
            }
            return null;
        }
        
        public bool DeleteFile(T obj)
        {
            // Returns false when no file exists at the name/Id path built by GetPath.
            string path = this.GetPath(obj);
            if (File.Exists(path))
            {
                File.Delete(path);

                return true;
            }

            return false;
        }
      
        public void DeleteUnecesarry(List<T> listObjs)
        {
            // Objects to drop are gathered first because removing from the dictionary while
            // enumerating its values would throw.
            List<T> toDel = new List<T>();
            foreach (T obj in DicId_Object.Values)
            {
                if (!listObjs.Contains(obj))
                    toDel.Add(obj);
            }

            foreach (T obj in toDel)
            {
                RemoveObject(obj);
                DeleteFile(obj);
            }
        }
        
        public void Rebuild(List<T> listObjs)
        {
            try
            {
                // Files are deleted from a snapshot of the list, then both collections are cleared
                // and refilled; an exception is logged and rethrown, leaving a partial rebuild.
                ListObjects.ToList().ForEach(x => DeleteFile(x));
                DicId_Object.Clear();
                ListObjects.Clear();

                foreach (T obj in listObjs)
                {
                    this.AddObject(obj);
                    this.SaveObject(obj);
                }
            }
            catch (Exception ex)
            {
                Logger.Main.LogExceptionUnique("in Rebuild repository " + typeof(T).ToString(), ex, "rebuildrep");
                throw;
            }
        }

        public void RestoreFromBin(T obj)
        {
            try
            {
                // The file is moved back before the entity is re-added; a failed move is logged
                // and swallowed, so the entity stays out of memory.
                FileHelper.MoveFileToAnotherDir(this.GetPathInBin(obj), this.GetPath(obj));
                this.AddObjectIfNotExists(obj);
            }
            catch (Exception ex)
            {
                Logger.Main.LogExceptionUnique("in Repository.RestoreFromBin", ex);
            }
        }

        public void DeleteToBin(T obj)
        {
            try
            {
                // The entity leaves memory first; if the move then fails, the error is only logged
                // and the file remains in place.
                this.RemoveObject(obj);
                FileHelper.MoveFileToAnotherDir(this.GetPath(obj), _directoryInBin);
            }
            catch (Exception ex)
            {
                Logger.Main.LogExceptionUnique("in Repository.DeleteToBin", ex);
            }
        }

        public string GetPath(T obj)
        {
            return SavingByNameIdService.GetPath(obj.PathDirectory ?? _directory, obj.Name, obj.Id, _extension);
        }

        public string GetPathInBin(T obj)
        {
            return SavingByNameIdService.GetPath(_directoryInBin, obj.Name, obj.Id, _extension);
        }

        public bool ContainsSameNameAnotherId(int id, string name)
        {
            // True when an entity other than the one with this id already uses the name.
            return this.DicId_Object.Values.Count(t => t.Name == name && t.Id != id) > 0;
        }
        
        public bool Contains(int id)
        {
            return GetById(id) != null;
        }

        public bool ExistsAndNotIsBase(int id)
        {
            T obj = null;
            // False for an unknown Id, otherwise true only when the stored entity is not a base
            // entity.
            if (!this.DicId_Object.TryGetValue(id, out obj))
                return false;

            return !obj.IsBase;
        }

        public IEnumerable<T> RemoveObjects(Func<T, bool> toRemove)
        {
            // The snapshot lets removal proceed while iterating; being an iterator, nothing is
            // removed until the caller enumerates, one object per yielded item.
            foreach (T obj in ListObjects.Where(toRemove).ToList())
            {
                this.RemoveObject(obj);
                yield return obj;
            }
        }

        public void Overwrite(T newEntity, T entityToDelete)
        {
            if (newEntity.Name != entityToDelete.Name)
            {
                throw new InvalidOperationException($"Overwriting entities with different names is not supported. \"{newEntity.Name}\", \"{entityToDelete.Name}\"");
            }

            if (newEntity.Id == entityToDelete.Id)
            {
                throw new InvalidOperationException("Owerwriting entities with the same Ids is not supported");
            }

            // Drops newEntity under its own Id from memory and disk. Example: new Id 7, old Id 3,
            // same name: entry 7 and its file go, the old entity leaves the list, the new one
            // takes Id 3 and replaces dictionary entry 3.
            RemoveAndDeleteObject(newEntity);
            
            this.ListObjects.Remove(entityToDelete);

            newEntity.Id = entityToDelete.Id;
            this.DicId_Object[entityToDelete.Id] = newEntity;
            this.ListObjects.Add(newEntity);

            // Name and Id now match the old entity, so the save targets the same name/Id path and
            // replaces its file when the directory is the same.
            this.SaveObject(newEntity);
        }

        public List<T> ListObjectsThreadSafe
        {
            get
            {
                lock (_lockObject)
                {
                    // Returns a copy taken under the lock, so callers can enumerate while the list
                    // changes.
                    return ListObjects.ToList();
                }
            }
        }
    }
}
