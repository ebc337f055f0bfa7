using System.IO;

namespace Common
{
    /// <summary>Keeps each object in a file named after its name and id ("name_id.ext").</summary>
    public static class SavingByNameIdService
    {
        public static string GetFileName(string name, int id, string extension)
        {
            return $"{FileHelper.ReplaceRestrictedCharsInFileName(name)}_{id}{extension}";
        }

        public static string GetPath(string directory, string name, int id, string extension)
        {
            return Path.Combine(directory, GetFileName(name, id, extension));
        }

        /// <summary>Saves the object; a file of the same id under an older name is removed.</summary>
        public static void SaveObject<T>(int id, string name, string extension, string directory, T obj, ISaveLoadObjectService saveLoader)
        {
            Directory.CreateDirectory(directory);
            string path = GetPath(directory, name, id, extension);
            foreach (string old in Directory.GetFiles(directory, $"*_{id}{extension}"))
            {
                if (Path.GetFileName(old) != Path.GetFileName(path))
                    File.Delete(old);
            }

            saveLoader.SaveObject(path, obj);
        }
    }
}
