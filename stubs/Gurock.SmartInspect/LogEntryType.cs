// Stand-in for Gurock SmartInspect's LogEntryType (no registry serves SmartInspect): the kind of a custom-context entry.
namespace Gurock.SmartInspect
{
    public enum LogEntryType
    {
        Text,
        Object
    }
}
