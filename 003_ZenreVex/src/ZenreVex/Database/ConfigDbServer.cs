/*
 * Holds the database-server settings as one lazily loaded instance and uses one flag to choose
 * which connection and database name callers get. IsUsingCustomServer switches ServerConnection
 * and DatabaseName between the bundled pair and the custom pair. SetCustomServer fills the custom
 * pair and turns the flag on. Load first moves a settings file left in the working directory's
 * Config folder to the base Path, then calls the base load.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Common;
using ProtoBuf;

namespace ZenreVex.Database
{
    [Serializable()]
    [ProtoContract]
    public partial class ConfigDbServer : SingleFileObject<ConfigDbServer>, IConnectionProvider
    {
        static ConfigDbServer instance;

        /// <summary>
        /// Has no ProtoMember attribute, so protobuf-net neither writes nor reads it with the other
        /// settings.
        /// </summary>
        public ServerConnection BundledServerConnection;

        [ProtoMember(1)]
        public string BundledServerDatabaseName;

        [ProtoMember(2)]
        public bool IsUsingCustomServer;

        [ProtoMember(3)]
        public ServerConnection CustomServerConnection;

        string customServerDatabaseName;

        [ProtoMember(5)]
        public string CustomDataDirectory;

        public static ConfigDbServer I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return instance ?? (instance = new ConfigDbServer().Load()); }
        }

        public ServerConnection ServerConnection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (IsUsingCustomServer)
                {
                    return CustomServerConnection;
                }

                return BundledServerConnection;
            }
        }

        public string DatabaseName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (IsUsingCustomServer)
                {
                    return CustomServerDatabaseName;
                }

                return BundledServerDatabaseName;
            }
        }

        public string DataDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only the path root is checked. For a custom "E:\data", a missing data folder
                // still returns the custom path as long as E:\ exists. With no E: drive, the
                // default folder under application data is used.
                if (!string.IsNullOrWhiteSpace(CustomDataDirectory) && Directory.Exists(System.IO.Path.GetPathRoot(CustomDataDirectory)))
                {
                    return CustomDataDirectory;
                }

                return string.Format("{0}\\Hand2Note\\h2ndb", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            }
        }

        [ProtoMember(4)]
        public string CustomServerDatabaseName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return customServerDatabaseName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { customServerDatabaseName = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ConfigDbServer Load()
        {
            //moving config files from first version into well properties directory
            {
                string oldPath = Environment.CurrentDirectory + "\\Config\\DbServer.cg";

                // The old file is moved only when no file exists at Path yet. An existing file at
                // Path always wins, and the old one stays where it is.
                if (!File.Exists(Path))
                {
                    if (File.Exists(oldPath))
                    {
                        File.Move(oldPath, Path);
                    }
                }
            }

            return base.Load();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigDbServer SetCustomServer(ServerConnection serverConnection, string databaseName)
        {
            CustomServerConnection = serverConnection;
            CustomServerDatabaseName = databaseName;

            // The flag is set after both custom values. This method changes fields only and writes
            // no file itself.
            IsUsingCustomServer = true;

            return this;
        }
    }
}
