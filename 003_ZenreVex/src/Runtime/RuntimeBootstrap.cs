namespace ZenreVex.Runtime
{
    /// <summary>
    /// Stand-in for the start of the protector's runtime that the published build carried (RuntimeGuard calls it):
    /// these sources run unprotected, so there is nothing to unpack; it only records that the start was made.
    /// </summary>
    internal static class RuntimeBootstrap
    {
        internal static bool IsInitialized { get; private set; }

        internal static void Initialize()
        {
            IsInitialized = true;
        }
    }
}
