// Stand-in for Gurock SmartInspect's SiAuto (no registry serves SmartInspect): the shared logger and its main session.
namespace Gurock.SmartInspect
{
    public static class SiAuto
    {
        public static readonly SmartInspect Si = new SmartInspect("Auto");

        public static readonly Session Main = new Session(Si, "Main");
    }
}
