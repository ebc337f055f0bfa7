/*
 * Holds one public static boolean flag shared across the process; it is false until assigned.
 */
using ZenreVex.Common;

namespace ZenreVex {
    public class GlobalConfig {
        public static bool AllowCreateBaseEntities;
    }
}
