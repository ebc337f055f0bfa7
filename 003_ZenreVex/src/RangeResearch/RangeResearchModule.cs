/*
 * Registers a new only-players service as the shared IRangeResearchDbService instance.
 */
using Common;
using System.Runtime.CompilerServices;

namespace ZenreVex.RangeResearch
{
    public class RangeResearchModule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            Workflow.RegisterInstance<IRangeResearchDbService>(new RangeResearchDbServiceOnlyPlayers());
        }
    }
}
