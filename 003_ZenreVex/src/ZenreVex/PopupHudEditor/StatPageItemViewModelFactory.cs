/*
 * Builds the editor view model for a stat page item, chosen by the runtime type of its content.
 * Stats tables and preflop diagrams get dedicated wrapper view models; any other content goes to
 * the generic editor factory. Every result shares the same undo/redo manager and parent.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public static class StatPageItemViewModelFactory
    {
        public static StatPageItemViewModel GetViewModel(this StatPageItem statPageItem, UndoRedoManager undoRedoManager, object parent)
        {
            // The checks run in order and the first match wins; null content fails both type
            // checks.
            if (statPageItem.Content is StatsTable)
            {
                StatsTable statsTable = statPageItem.Content.Cast<StatsTable>();
                return new StatsTablePageItemViewModel(statPageItem, new StatsTableViewModel(statsTable, undoRedoManager, null), undoRedoManager, parent);
            }
            if (statPageItem.Content is PreflopDiagramOptions)
                return new PreflopDiagramPageItemViewModel(statPageItem, new PreflopDiagramViewModel(statPageItem.Content.Cast<PreflopDiagramOptions>(), null, undoRedoManager), undoRedoManager, parent);

            // This fallback also receives null content and every type without a dedicated branch.
            return new StatPageItemViewModel(statPageItem, EditorFactory.GetViewModel<ProtoObject>(statPageItem.Content, undoRedoManager, parent), undoRedoManager, parent);
        }

    }
}
