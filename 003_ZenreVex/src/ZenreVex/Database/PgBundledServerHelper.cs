using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Common;

namespace ZenreVex.Database
{
    /// <summary>
    /// The PostgreSQL server that runs on the program's own data directory (the bundled server's cluster).
    /// The binaries are those shipped beside the program (pgsql\bin) or, where none are shipped, those of the
    /// PostgreSQL installed on the machine. A server that already answers at the bundled connection of the
    /// settings counts as the running bundled server.
    /// </summary>
    public static class PgBundledServerHelper
    {
        public static string PgsqlBinDirectory
        {
            get
            {
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pgsql", "bin");
                if (Directory.Exists(shipped))
                    return shipped;

                string installed = new[] { "/usr/lib/postgresql", "/usr/local/pgsql", @"C:\Program Files\PostgreSQL" }
                    .Where(Directory.Exists)
                    .SelectMany(Directory.GetDirectories)
                    .Select(x => Path.Combine(x, "bin"))
                    .Where(x => File.Exists(Path.Combine(x, ExecutableName("pg_ctl"))))
                    .OrderByDescending(x => Version.TryParse(Path.GetFileName(Path.GetDirectoryName(x)), out var v) ? v : new Version(0, 0))
                    .FirstOrDefault();

                return installed ?? shipped;
            }
        }

        public static bool IsDatabaseCluster(string dataDirectory)
        {
            return File.Exists(Path.Combine(dataDirectory, "PG_VERSION"));
        }

        public static void InitDatabaseCluster(string dataDirectory)
        {
            Directory.CreateDirectory(dataDirectory);
            Run("initdb", $"-D \"{dataDirectory}\" -U postgres -A trust -E UTF8", null);
        }

        public static bool IsServerActive(string dataDirectory, SessionAdvanced log)
        {
            if (IsClusterRunning(dataDirectory))
                return true;

            bool answers = DatabaseService.TryConnect(ConfigDbServer.I.BundledServerConnection, "postgres");
            if (answers)
                log?.LogMessage($"A server answers at {ConfigDbServer.I.BundledServerConnection}");

            return answers;
        }

        public static Task<bool> IsServerActiveAsync(string dataDirectory, SessionAdvanced log)
        {
            return Task.Factory.StartNew(() => IsServerActive(dataDirectory, log));
        }

        public static void StartServer(string dataDirectory, int port, string logFileName)
        {
            string options = $"-p {port}";
            if (!OperatingSystem.IsWindows())
                options += $" -k {Path.GetTempPath().TrimEnd('/')}";

            string logOption = logFileName == null ? "" : $" -l \"{logFileName}\"";
            Run("pg_ctl", $"start -w -D \"{dataDirectory}\" -o \"{options}\"{logOption}", logFileName);
        }

        public static Task StartServerAsync(string dataDirectory, int port, string logFileName)
        {
            return Task.Factory.StartNew(() => StartServer(dataDirectory, port, logFileName));
        }

        /// <summary>Stops the server of the data directory; a server that only answers at the bundled connection
        /// is not the program's to stop.</summary>
        public static void StopServer(string dataDirectory, SessionAdvanced log)
        {
            if (!IsClusterRunning(dataDirectory))
            {
                log?.LogMessage("No server runs on " + dataDirectory + ": nothing to stop");
                return;
            }

            Run("pg_ctl", $"stop -w -m fast -D \"{dataDirectory}\"", null);
        }

        static bool IsClusterRunning(string dataDirectory)
        {
            return IsDatabaseCluster(dataDirectory) && RunExitCode("pg_ctl", $"status -D \"{dataDirectory}\"") == 0;
        }

        static string ExecutableName(string name)
        {
            return OperatingSystem.IsWindows() ? name + ".exe" : name;
        }

        static int RunExitCode(string program, string arguments)
        {
            return Run(program, arguments, out _);
        }

        static void Run(string program, string arguments, string logFileName)
        {
            if (Run(program, arguments, out string output) != 0)
                throw new InvalidOperationException($"{program} {arguments} failed: {output}" + (logFileName == null ? "" : $" (see {logFileName})"));
        }

        static int Run(string program, string arguments, out string output)
        {
            var startInfo = new ProcessStartInfo(Path.Combine(PgsqlBinDirectory, ExecutableName(program)), arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            using (var process = Process.Start(startInfo))
            {
                // pg_ctl start leaves the server holding the output pipes: read what is written until the program ends
                var error = process.StandardError.ReadToEndAsync();
                var standard = process.StandardOutput.ReadToEndAsync();
                process.WaitForExit();
                output = (Task.WhenAll(error, standard).Wait(TimeSpan.FromSeconds(1)) ? standard.Result + error.Result : "").Trim();
                return process.ExitCode;
            }
        }
    }
}
