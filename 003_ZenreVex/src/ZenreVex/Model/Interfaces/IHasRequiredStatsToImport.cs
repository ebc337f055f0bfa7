using System.Collections.Generic;

namespace ZenreVex.Model.Interfaces
{
    /// <summary>
    /// A part of a profile that needs built-in stats (<see cref="RequiredStats"/>) to be imported.
    /// </summary>
    public interface IHasRequiredStatsToImport
    {
        IEnumerable<RequiredStats> GetRequiredStatsToImport();
    }
}
