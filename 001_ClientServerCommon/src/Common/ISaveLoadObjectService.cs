namespace Common
{
    /// <summary>Saves an object into a file and loads it back, in one serialization format.</summary>
    public interface ISaveLoadObjectService
    {
        void SaveObject<T>(string path, T obj);

        T LoadObject<T>(string path);

        /// <summary>Saves; on failure logs and returns false.</summary>
        bool TrySaveObject<T>(string path, T obj);

        /// <summary>Loads; when the file is missing or can't be read, logs and returns default.</summary>
        T TryLoadObject<T>(string path);
    }
}
