/*
 * Adds handlers to FilterCheckProxyProvider that call Clear when the stats-building, bet-sizing,
 * postflop-diagram or board-groups configuration changes.
 */
using System.Runtime.CompilerServices;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    public partial class FilterCheckProxyProvider: MultiEntityProxyProvider<Filter, FilterCheckProxy>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPokerStatsBuildingConfigChanged(Config.ConfigStatsBuilding config)
        {
            // The passed config is never read; the change alone triggers Clear.
            Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnConfigBetSizingChanged(Config.ConfigBetSizing config)
        {
            // Reacts exactly like the stats-building handler.
            Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPostflopDiagramChanged(Config.ConfigPostflopDiagram config)
        {
            Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnConfigBoardGroupsChanged(Config.ConfigBoardGroups config)
        {
            Clear();
        }
    }
}
