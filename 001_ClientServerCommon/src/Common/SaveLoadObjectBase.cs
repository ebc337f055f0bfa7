using System;
using System.IO;

namespace Common
{
    /// <summary>The file handling the save/load formats share; a format only writes and reads a stream.</summary>
    public abstract class SaveLoadObjectBase : ISaveLoadObjectService
    {
        protected abstract void Write<T>(Stream stream, T obj);

        protected abstract T Read<T>(Stream stream);

        public void SaveObject<T>(string path, T obj)
        {
            FileLocker.FileLocker.Locked(path, () =>
            {
                string dir = System.IO.Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir))
                    DirectoryHelper.CreateIfNotExists(dir);

                // written aside first, so a failed save leaves the old file whole
                string temp = path + ".tmp";
                using (var stream = File.Create(temp))
                    Write(stream, obj);

                File.Copy(temp, path, true);
                File.Delete(temp);
            });
        }

        public T LoadObject<T>(string path)
        {
            return FileLocker.FileLocker.Locked(path, () =>
            {
                using (var stream = File.OpenRead(path))
                    return Read<T>(stream);
            });
        }

        public bool TrySaveObject<T>(string path, T obj)
        {
            try
            {
                SaveObject(path, obj);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Main.LogExceptionUnique($"in {GetType().Name}.TrySaveObject {path}", ex);
                return false;
            }
        }

        public T TryLoadObject<T>(string path)
        {
            if (!File.Exists(path))
                return default(T);

            try
            {
                return LoadObject<T>(path);
            }
            catch (Exception ex)
            {
                Logger.Main.LogExceptionUnique($"in {GetType().Name}.TryLoadObject {path}", ex);
                return default(T);
            }
        }
    }
}
