using System.Collections.Generic;

namespace ZenreVex.Model.Interfaces
{
    /// <summary>
    /// A part of a profile whose filters have to be imported (counted) for the stats it shows.
    /// </summary>
    public interface IHasFiltersToImport
    {
        IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true);
    }
}
