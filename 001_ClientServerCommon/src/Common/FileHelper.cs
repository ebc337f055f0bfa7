using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Common
{
    public static class FileHelper
    {
        public static void RemoveIfExists(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>Creates an empty file, and its folder, unless it exists; true when it was created.</summary>
        public static bool CreateIfNotExists(string path)
        {
            if (File.Exists(path))
                return false;

            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                DirectoryHelper.CreateIfNotExists(dir);

            File.Create(path).Dispose();
            return true;
        }

        /// <summary>True when the file's first non-blank character opens an XML element.</summary>
        public static bool IsInXmlFormat(string path)
        {
            using (var reader = new StreamReader(path, Encoding.UTF8, true))
            {
                int c;
                while ((c = reader.Read()) >= 0)
                {
                    if (!char.IsWhiteSpace((char)c) && c != '\uFEFF')
                        return c == '<';
                }
            }

            return false;
        }

        /// <summary>The name with every character a file name can't hold replaced by '_'.</summary>
        public static string ReplaceRestrictedCharsInFileName(string fileName)
        {
            var result = new StringBuilder(fileName.Length);
            foreach (char c in fileName)
                result.Append(IsRestricted(c) ? '_' : c);
            return result.ToString();
        }

        /// <summary>A character a file or folder name can't hold on Windows.</summary>
        internal static bool IsRestricted(char c)
        {
            return c < 32 || "\\/:*?\"<>|".IndexOf(c) >= 0;
        }

        /// <summary>The file name with its extension, without the directory.</summary>
        public static string GetJustFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public static string GetDirFromPath(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public static string GetFilePathInAnotherDir(string path, string directory)
        {
            return Path.Combine(directory, Path.GetFileName(path));
        }

        /// <summary>Moves a file into a directory, or to a file path when the target has an extension and is no directory.</summary>
        public static void MoveFileToAnotherDir(string path, string target)
        {
            string targetPath = Directory.Exists(target) || Path.GetExtension(target).Length == 0
                ? GetFilePathInAnotherDir(path, target)
                : target;

            string dir = Path.GetDirectoryName(targetPath);
            if (!string.IsNullOrEmpty(dir))
                DirectoryHelper.CreateIfNotExists(dir);

            File.Move(path, targetPath, true);
        }

        /// <summary>The file's lines, read while other programs may still write to it.</summary>
        public static IEnumerator<string> GetLinesEnumeratorShared(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    yield return line;
            }
        }
    }
}
