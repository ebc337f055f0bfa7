using System.Runtime.CompilerServices;

namespace ZenreVex.Runtime
{
    class RuntimeGuard
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuntimeGuard()
        {
            RuntimeBootstrap.Initialize();
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }
    }
}
