using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static class UniqueNameHelper
    {
        /// <summary>
        /// Returns the name itself when none of the existing names equals it (case ignored),
        /// else the name followed by the first number that makes it unique
        /// </summary>
        public static string CreateNewName(string name, List<string> existingNames)
        {
            var finalName = name;
            var num = 0;
            while (existingNames.Any(x => string.Equals(x, finalName, StringComparison.OrdinalIgnoreCase)))
            {
                num++;
                finalName = name + num;
            }

            return finalName;
        }
    }
}
