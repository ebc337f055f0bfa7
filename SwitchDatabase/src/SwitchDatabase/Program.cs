using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Common;
using ZenreVex.Database;

namespace SwitchDatabase
{
    /// <summary>
    /// SwitchDatabase.exe: the config's database pages start it with the database the user chose and end the
    /// program; it waits for calsalia.exe to end, saves the choice into ConfigDbServer, which the program loads
    /// at its start, and starts calsalia.exe again.
    /// </summary>
    public class Program
    {
        private static void Main(string[] args)
        {
            Console.WriteLine("Waiting for the process \"calsalia.exe\" ends...");
            while (Process.GetProcessesByName("calsalia").Length > 0)
                Task.Delay(100).GetAwaiter().GetResult();

            SaveChosenDatabase(args);
            Console.WriteLine("Database switched. Starting calsalia...");
            Process.Start("calsalia.exe");
        }

        /// <summary>
        /// The two forms the program starts it with: one argument, the whole ConfigDbServer serialized
        /// (ConfigDatabasesViewModel); or host, port, user, password and database (ConfigDatabaseViewModel): the
        /// bundled server's database when host and port are the bundled server's, else the custom server.
        /// </summary>
        public static ConfigDbServer SaveChosenDatabase(string[] args)
        {
            ConfigDbServer config;
            if (args.Length == 1)
            {
                config = ProtoHelper.Deserialize<ConfigDbServer>(args[0]);
            }
            else
            {
                var connection = new ServerConnection { Host = args[0], Port = int.Parse(args[1]), User = args[2], Password = args[3] };
                config = new ConfigDbServer().Load();
                if (connection.Host == config.BundledServerConnection.Host && connection.Port == config.BundledServerConnection.Port)
                {
                    config.IsUsingCustomServer = false;
                    config.BundledServerDatabaseName = args[4];
                }
                else
                {
                    config.SetCustomServer(connection, args[4]);
                }
            }

            config.Save();
            return config;
        }
    }
}
