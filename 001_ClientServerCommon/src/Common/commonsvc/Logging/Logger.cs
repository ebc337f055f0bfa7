using Gurock.SmartInspect;

namespace Common
{
    /// <summary>The Common library's own log session.</summary>
    public static class Logger
    {
        public static SessionAdvanced Main = new SessionAdvanced(SiAuto.Si, "Common", null);
    }
}
