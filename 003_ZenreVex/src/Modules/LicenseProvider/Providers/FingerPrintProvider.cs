namespace ZenreVex
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// The machine's fingerprint: a hash of what identifies this computer and user, the same at every start.
    /// </summary>
    public class FingerPrintProvider : IFingerPrintProvider
    {
        public string GetFingerPrint()
        {
            string machine = string.Join("|", Environment.MachineName, Environment.UserName, Environment.OSVersion.Platform,
                Environment.ProcessorCount, Environment.Is64BitOperatingSystem);

            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(machine)));
        }
    }
}
