using System;

namespace Common
{
    public static class ObjectExtensions
    {
        /// <summary>A database value (smallint, integer, bigint, numeric or text) as an int.</summary>
        public static int ToInt(this object value)
        {
            return Convert.ToInt32(value);
        }
    }
}
