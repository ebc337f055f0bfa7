// Starts the stand-in for the company's licence/update server (see LicenseServer.cs).
using System;
using System.Threading;

namespace LicenseServerStandIn
{
    public static class Program
    {
        /// <summary>Usage: LicenseServerStandIn PORT FILEPORT (as in servers.txt: 127.0.0.1 PORT FILEPORT).</summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[0], out int port) || !int.TryParse(args[1], out int filePort))
            {
                Console.Error.WriteLine("usage: LicenseServerStandIn PORT FILEPORT");
                return 2;
            }

            using (var server = new LicenseServer(port, filePort, AppContext.BaseDirectory))
            {
                server.Start();
                Console.WriteLine($"Listening on 127.0.0.1 port {server.Port}, file port {server.FilePort}; Ctrl+C stops.");
                var stopped = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stopped.Set();
                };
                stopped.Wait();
            }

            return 0;
        }
    }
}
