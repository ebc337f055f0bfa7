/*
 * Sets up the popup/HUD editor by registering a mass-clone dialog service in the workflow
 * container and mapping model types to factories that build their view models from three
 * arguments; the mappings exist only after Initialize runs.
 */
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
  public class EditorModule
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Initialize()
    {
      global::Common.Workflow.RegisterInstance<IMassCloneDialogService>(new MassCloneDialogService());

      // Each lambda receives the same (x, y, z) triple, but constructors take different subsets or
      // orders of it, so arguments are mapped per type.
      EditorFactory.RegisterViewModel<StatCellContent<Filter>>((x, y, z) => new FilterCellContentViewModel(x, y, z));
      EditorFactory.RegisterViewModel<StatCellContent<ExpressionStat>>((x, y, z) => new ExpressionStatCellContentViewModel(x, y, z));
      EditorFactory.RegisterViewModel<NotesContainer>((x, y, z) => new NotesContainerViewModel(x, z));
      EditorFactory.RegisterViewModel<StatsTable>((x, y, z) => new StatsTableViewModel(x, y, z));
      // Preflop diagrams take z before y, the reverse of most registrations.
      EditorFactory.RegisterViewModel<PreflopDiagramOptions>((x, y, z) => new PreflopDiagramViewModel(x, z, y));
      EditorFactory.RegisterViewModel<Popup>((x, y, z) => new PopupViewModel(x, z));
      EditorFactory.RegisterViewModel<HandsContainer>((x, y, z) => new HandsContainerViewModel(x, y, z));
      // z is cast to a sequence of StatsTableCellViewModel, so its items must all be of that type.
      EditorFactory.RegisterViewModel<PostflopDiagramCellContent>((x, y, z) => new PostflopDiagramCellContentViewModel(x, z.Cast<StatsTableCellViewModel>(), y, true));
      // Only x is used; y and z are ignored and null is passed.
      EditorFactory.RegisterViewModel<NotesIconCellContent>((x, y, z) => new NotesIconCellContentViewModel(x, true, null));
      EditorFactory.RegisterViewModel<TextCellContent>((x, y, z) => new TextCellContentViewModel(x, y, z, true));
      EditorFactory.RegisterViewModel<BadgeCellContent>((x, y, z) => new BadgeCellContentViewModel(x, true, z));
      EditorFactory.RegisterViewModel<NicknameCellContent>((x, y, z) => new NicknameCellContentViewModel(x, y, z, true));
      EditorFactory.RegisterViewModel<CashWinRateCellContent>((x, y, z) => new CashWinRateContentViewModel(x, y, z, true));
      EditorFactory.RegisterViewModel<HandsCounterCellContent>((x, y, z) => new HandsCounterCellContentViewModel(x, y, z));
    }
  }
}
