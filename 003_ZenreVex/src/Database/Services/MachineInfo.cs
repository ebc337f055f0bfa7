using System;

namespace ZenreVex.Database.Services
{
    /// <summary>What the import's memory policy asks about the machine it runs on.</summary>
    public class MachineInfo
    {
        public static readonly MachineInfo Current = new MachineInfo();

        public bool IsUsing64BitOS => Environment.Is64BitOperatingSystem;
    }
}
