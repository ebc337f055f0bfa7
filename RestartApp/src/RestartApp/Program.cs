using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace RestartApp
{
    /// <summary>
    /// restartapp.exe: the registration dialog starts it when the server has verified the serial and the program
    /// ends; it waits for calsalia.exe to end and starts it again.
    /// </summary>
    internal class Program
    {
        private static void Main(string[] args)
        {
            Console.WriteLine("Waiting for the process \"calsalia.exe\" ends...");
            while (Process.GetProcessesByName("calsalia").Length > 0)
                Task.Delay(100).GetAwaiter().GetResult();

            Console.WriteLine("Starting calsalia...");
            Process.Start("calsalia.exe");
        }
    }
}
