using System;
using System.Linq;

namespace Common
{
    public static class EnvironmentHelper
    {
        private static readonly Lazy<bool> UnitTestMode = new Lazy<bool>(() =>
            AppDomain.CurrentDomain.GetAssemblies().Any(a =>
            {
                string name = a.GetName().Name ?? string.Empty;
                return name.StartsWith("xunit", StringComparison.OrdinalIgnoreCase)
                       || name.StartsWith("testhost", StringComparison.OrdinalIgnoreCase)
                       || name.StartsWith("Microsoft.VisualStudio.TestPlatform", StringComparison.OrdinalIgnoreCase);
            }));

        /// <summary>True when the code runs under a unit test runner (the modules then skip the database and the server).</summary>
        public static bool IsUnitTestMode => UnitTestMode.Value;
    }
}
