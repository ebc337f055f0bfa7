using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Common
{
    /// <summary>Entities kept in memory by id and stored together as one blob of the large_objects table,
    /// named after the entity type.</summary>
    public class EntitiesToSingleBlob<T> where T : class, IHasId
    {
        readonly Dictionary<int, T> entities = new Dictionary<int, T>();
        readonly ManualResetEventSlim loaded = new ManualResetEventSlim(false);

        protected virtual string BlobName => typeof(T).Name;

        public T Get(int id)
        {
            lock (entities)
            {
                return entities.TryGetValue(id, out T entity) ? entity : null;
            }
        }

        public void AddOrUpdate(T entity)
        {
            lock (entities)
            {
                entities[entity.Id] = entity;
            }
        }

        public void Load()
        {
            try
            {
                LargeObjectsTableHelper.CreateTableIfNotExists();
                List<T> stored = ProtoHelper.Deserialize<List<T>>(LargeObjectsTableHelper.Read(BlobName));

                lock (entities)
                {
                    foreach (T entity in stored ?? new List<T>())
                        entities[entity.Id] = entity;
                }
            }
            finally
            {
                loaded.Set();
            }
        }

        public void WaitUntilLoaded()
        {
            loaded.Wait();
        }

        public void Save()
        {
            List<T> all;
            lock (entities)
            {
                all = entities.Values.ToList();
            }

            LargeObjectsTableHelper.CreateTableIfNotExists();
            LargeObjectsTableHelper.Write(BlobName, ProtoHelper.SerializeToBytes(all));
        }

        public void ClearAndSave()
        {
            lock (entities)
            {
                entities.Clear();
            }

            Save();
        }
    }
}
