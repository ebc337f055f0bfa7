using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Common
{
    public static class DirectoryHelper
    {
        public static string Documents => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        public static string User => Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        public static string AppDataRoaming => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public static string AppDataLocal => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public static string ProgramFilesX86 => Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);

        /// <summary>The root of the system drive, with its separator ("C:\").</summary>
        public static string GetRootDir()
        {
            return Path.GetPathRoot(Environment.SystemDirectory is { Length: > 0 } system ? system : Environment.CurrentDirectory);
        }

        public static void CreateIfNotExists(string directory)
        {
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }

        public static void DeleteIfExists(string directory)
        {
            if (Directory.Exists(directory))
                Directory.Delete(directory, true);
        }

        public static bool NotExistOrEmpty(string directory)
        {
            return !Directory.Exists(directory) || !Directory.EnumerateFileSystemEntries(directory).Any();
        }

        /// <summary>The absolute directory a file path lies in.</summary>
        public static string GetDirectoryAbsolutePath(string filePath)
        {
            return Path.GetDirectoryName(Path.GetFullPath(filePath));
        }

        /// <summary>A folder name the file system accepts: not blank, no invalid characters, not "." or "..".</summary>
        public static bool VerifyFolderName(string name)
        {
            return !string.IsNullOrWhiteSpace(name)
                   && !name.Any(FileHelper.IsRestricted)
                   && name.Trim('.').Length > 0;
        }

        /// <summary>Deletes every empty directory below the given one (deepest first); the directory itself stays.</summary>
        public static void RemoveEmptyDirectories(string directory)
        {
            if (!Directory.Exists(directory))
                return;

            foreach (string subDirectory in Directory.GetDirectories(directory))
            {
                RemoveEmptyDirectories(subDirectory);
                if (!Directory.EnumerateFileSystemEntries(subDirectory).Any())
                    Directory.Delete(subDirectory);
            }
        }

        /// <summary>Copies the files of a directory (and its sub-directories with AllDirectories), overwriting.</summary>
        public static void CopyFiles(string sourceDirectory, string destinationDirectory, SearchOption searchOption)
        {
            if (!Directory.Exists(sourceDirectory))
                return;

            foreach (string file in Directory.GetFiles(sourceDirectory, "*", searchOption))
            {
                string target = Path.Combine(destinationDirectory, Path.GetRelativePath(sourceDirectory, file));
                CreateIfNotExists(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        /// <summary>Loads every object saved in the directory with the extension (XML or protobuf files);
        /// a file that can't be read is logged and skipped.</summary>
        public static List<T> LoadObjects<T>(string directory, string extension)
        {
            var result = new List<T>();
            if (!Directory.Exists(directory))
                return result;

            foreach (string file in Directory.GetFiles(directory, "*" + extension))
            {
                ISaveLoadObjectService service = FileHelper.IsInXmlFormat(file) ? new SaveLoadObjectXML() : (ISaveLoadObjectService)new SaveLoadObjectProto();
                T obj = service.TryLoadObject<T>(file);
                if (obj != null)
                    result.Add(obj);
            }

            return result;
        }
    }
}
