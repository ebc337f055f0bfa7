/*
 * Saves and loads multi-entity objects as encrypted protobuf files, which sit alongside plain
 * files that use a different extension. SaveLockedEntity serializes, encrypts and writes the file,
 * and LoadLockedEntity reverses this. Key and IV are static and shared by all loads: a failed
 * decrypt flips both to the other pair and retries once, and the flipped pair stays in place for
 * later loads. DecryptAndLoad and GetMultiEntityFiles choose between the locked and plain formats
 * by file extension.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using ClientServerCommon;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    public class LockedObjectHelper
    {
        private static byte[] Key = PacksProvider.Key;
        private static byte[] IV = PacksProvider.IV;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string SaveLockedEntity<T>(T entity, string dir) where T : MultiEntity
        {
            DirectoryHelper.CreateIfNotExists(dir);
            var path = $"{dir}\\{SavingByNameIdService.GetFileName(entity.Name, entity.Id, PathsProvider.GetExtensionLocked<T>())}";
            // Encrypts with PacksProvider's current pair rather than the static fields, so a
            // switch made while loading does not change how files are written.
            File.WriteAllBytes(path, SymmetricCryptHelper.Encrypt(ProtoHelper.SerializeToBytes(entity), PacksProvider.Key, PacksProvider.IV));
            return path;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T LoadLockedEntity<T>(string path)
        {
            try
            {
                return (T)ProtoHelper.Deserialize<T>(SymmetricCryptHelper.Decrypt(File.ReadAllBytes(path), Key, IV));
            }
            catch (FileNotFoundException)
            {
                // A missing file is passed on unchanged rather than retried with the other key.
                throw;
            }
            catch
            {
                // The arrays are compared by reference here. Example: a file written with the
                // obsolete pair fails with the current pair, so the fields switch to the obsolete
                // pair and the retry succeeds; the next current-pair file then fails on its first
                // try and switches them back.
                Key = Key == PacksProvider.Key ? PacksProvider.KeyObsolete : PacksProvider.Key;
                IV = IV == PacksProvider.IV ? PacksProvider.IVObsolete : PacksProvider.IV;
                // If this second attempt also fails, its exception reaches the caller.
                return (T)ProtoHelper.Deserialize<T>(SymmetricCryptHelper.Decrypt(File.ReadAllBytes(path), Key, IV));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T DecryptAndLoad<T>(string path)
        {
            // Paths ending in the locked extension go through decryption; any other path is loaded
            // as a plain proto file.
            return path.EndsWith(PathsProvider.GetExtensionLocked<T>()) ?
                LoadLockedEntity<T>(path) :
                new SaveLoadObjectProto().LoadObject<T>(path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IEnumerable<string> GetMultiEntityFiles<T>(string dir, SearchOption searchOption)
        {
            // Union drops duplicate paths, so a file matching both patterns is listed only once;
            // locked files come first.
            return Directory.GetFiles(dir, "*" + PathsProvider.GetExtensionLocked<T>(), searchOption).Union(Directory.GetFiles(dir, "*" + PathsProvider.GetExtension<T>(), searchOption));
        }
    }
}
