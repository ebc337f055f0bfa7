/*
 * Waits until no "calsalia" process is running, extracts update.zip into the working directory,
 * then relaunches calsalia.exe. If the archive is missing, it just relaunches the program. After
 * the first exception it waits five seconds and calls Main again; after a second failure it waits
 * for a keypress.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Ionic.Zip;

namespace InstallUpdate
{
    internal class Program
    {
        /// <summary>
        /// Set before the retry, so a second exception ends at the prompt instead of calling Main
        /// again.
        /// </summary>
        private static bool _secondTry;

        private static void Main(string[] args)
        {
            Console.WriteLine("Begin the installation of the calsalia's update");

            if (File.Exists("updaterequested"))
                File.Delete("updaterequested");
            try
            {
                if (IsTELVARELProcessRunning())
                {
                    Console.WriteLine("Waiting for the process \"calsalia.exe\" ends...");
                    // Polls every 100 ms, with no timeout.
                    while (IsTELVARELProcessRunning())
                        Task.Delay(100).GetAwaiter().GetResult();
                }

                if (!File.Exists("update.zip"))
                {
                    MessageBox.Show("File update.zip not found. Download update again");
                    RunTELVAREL();
                    return;
                }

                Console.WriteLine("Extracting update.zip...");
                // Files already present are overwritten without prompting.
                ZipFile.Read("update.zip").ExtractAll(Environment.CurrentDirectory, ExtractExistingFileAction.OverwriteSilently);
                Console.WriteLine("Installation success! Starting calsalia...");

                RunTELVAREL();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                if (!_secondTry)
                {
                    Console.WriteLine("Installation failed. Trying again...");
                    _secondTry = true;
                    Task.Delay(5000).GetAwaiter().GetResult();
                    Main(null);
                    return;
                }

                Console.WriteLine("Installation failed. Try to delete file \"update.zip\" and download update again");
                Console.ReadKey();
            }
        }

        private static bool IsTELVARELProcessRunning()
        {
            // Process names exclude the ".exe" extension, so this matches calsalia.exe.
            return Process.GetProcessesByName("calsalia").Length > 0;
        }

        private static void RunTELVAREL()
        {
            Process.Start("calsalia.exe");
        }
    }
}
