/*
 * Holds the license key in a static nullable Guid that is loaded lazily from an encrypted options
 * file. SetSerialKey stores the Guid text as UTF-16 bytes, encrypted with the Key and IV prepared
 * by the static constructor. ReadKey reverses that process. ClearKey deletes the file and resets
 * memory.
 */
namespace ZenreVex
{
    #region Using Directives

    using System.Text;
    using System.Runtime.CompilerServices;
    using System;
    using System.Windows;

    using System.IO;
    using Common;

    using global::Common;
    using ClientServerCommon;

    #endregion

    /// <summary>
    /// Used to keep mutable instance of the player's license key, as well as methods
    /// to reset and get the key.
    /// </summary>
    public class SerialKeyProvider
    {
        #region Static Fields

        /// <summary>
        /// Backing store for SerialKey. Writing this field directly changes only memory, not the
        /// file, and null makes the next SerialKey read consult the file again.
        /// </summary>
        public static System.Guid? _serialKey;

        private static byte[] Key;

        private static byte[] IV;

        #endregion

        #region Constants

        /// <summary>
        /// Relative name, so it resolves against the process's current working directory.
        /// </summary>
        private const string OPTIONS_FILE = @"appoptions";

        #endregion

        #region Static Properties

        public static System.Guid? SerialKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // While no key is known, every read calls ReadKey again, so a missing file is
                // checked on each access.
                if(_serialKey == null)
                {
                    _serialKey = ReadKey();
                }

                return _serialKey;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _serialKey = value;
            }
        }

        /// <summary>
        /// The sets the serial key as an options.
        /// </summary>
        /// <param name="key">The license key.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSerialKey(System.Guid key, string fileName = OPTIONS_FILE)
        {
            // Memory is updated before the file is written, so if File.Create or encryption
            // throws, the in-memory key stays set.
            SerialKey = key;

            // File.Create overwrites any existing file, replacing an earlier key.
            using(FileStream fileStream = File.Create(fileName))
            {
                byte[] bytesEncrypted = SymmetricCryptHelper.Encrypt(Encoding.Unicode.GetBytes(key.ToString()), Key, IV);
                fileStream.Write(bytesEncrypted, 0, bytesEncrypted.Length);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Guid? ReadKey(string fileName = OPTIONS_FILE)
        {
            if(!File.Exists(fileName))
            {
                return null;
            }

            using(var fileStream = File.OpenRead(fileName))
            {
                byte[] fileBytes = fileStream.ReadBytesByChunks(1024, int.MaxValue);

                // Guid.Parse throws FormatException when the decrypted text is not a GUID; nothing
                // here catches it, so it reaches the SerialKey getter's caller.
                var serialKey = System.Guid.Parse(Encoding.Unicode.GetString(SymmetricCryptHelper.Decrypt(fileBytes, Key, IV)));

                return serialKey;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearKey()
        {
            // Always removes the default file, even if SetSerialKey wrote under another name.
            // Afterwards the next SerialKey read finds no file and yields null.
            FileHelper.RemoveIfExists(OPTIONS_FILE);
            SerialKey = null;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Runs before the first use of any static member, so Key and IV exist before any
        /// encryption or decryption.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static SerialKeyProvider()
        {
            {
                Key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                IV = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            }
        }

        #endregion
    }
}
