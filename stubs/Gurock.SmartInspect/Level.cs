// Stand-in for Gurock SmartInspect's Level (no registry serves SmartInspect): the levels the program logs at.
namespace Gurock.SmartInspect
{
    public enum Level
    {
        Verbose,
        Message,
        Warning,
        Error
    }
}
