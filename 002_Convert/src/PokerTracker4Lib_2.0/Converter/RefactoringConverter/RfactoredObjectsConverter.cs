/*
 * Migrates saved filters from the old format into the new filter repository, one filter at a time.
 */
using System.Runtime.CompilerServices;
using Common;
using ConvertFrom2_0Lib.Old;

namespace ConvertFrom2_0Lib
{
    public class RfactoredObjectsConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Convert()
        {
            // The folder is resolved against the process's current working directory, not the
            // executable's location.
            DirectoryHelper.LoadObjects<Filter>(System.IO.Path.Combine(System.Environment.CurrentDirectory, "Config", "Filters"), ".filter").ForEach
                (x => Workflow.Get<ZenreVex.Common.Repository<ZenreVex.Model.Filter>>().AddAndSave(FilterConverter.ConvertFilter(x)));
        }
    }
}
