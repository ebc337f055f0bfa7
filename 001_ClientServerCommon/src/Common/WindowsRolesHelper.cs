using System;

namespace Common
{
    public static class WindowsRolesHelper
    {
        /// <summary>True when the program runs with administrator rights (elevated).</summary>
        public static bool IsAdministrator()
        {
            return Environment.IsPrivilegedProcess;
        }
    }
}
