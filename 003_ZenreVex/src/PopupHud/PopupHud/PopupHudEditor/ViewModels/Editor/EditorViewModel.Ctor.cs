using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor.AddItemsToolbar;

namespace ZenreVex.PopupHudEditor
{
	public partial class EditorViewModel
	{
		/// <summary>
		/// The editor's commands, its add-table dialog, the players its preview shows, and the panels' collapsed
		/// states as the editor saved them when its window closed; its filters' tree, the buttons that add items to
		/// the stat page, and the font, background and border dialogs (starting at what was last applied) whose
		/// choices this editor applies to the selected cells.
		/// </summary>
		public EditorViewModel()
		{
			this.PlayersRepository = Workflow.Get<PlayersRepository>();
			this.IsPropertiesPanelCollapsed = ConfigPopupHudEditor.I.IsPropertiesPanelCollapsed;
			this.IsFiltersPanelCollapsed = ConfigPopupHudEditor.I.IsFiltersPanelCollapsed;
			this.AddTableDialog = new AddTableDialogViewModel(this);
			this.initializeCommands();

			this.FiltersTree = TreeHelper.CloneMultiEntityTree<Filter>();
			this.AddTabsButton = new AddTabsButtonViewModel(() => this.UndoRedoManager);
			this.AddNotesContainerButton = new AddNotesContainerButtonViewModel(() => this.UndoRedoManager);
			this.AddHandsContainerButton = new AddHandsContainerButtonViewModel(() => this.UndoRedoManager);
			this.AddPreflopDiagramButton = new AddPreflopDiagramButtonViewModel(() => this.UndoRedoManager);
			this.AddPostflopDiagramButton = new AddPostflopDiagramButtonViewModel(() => this.UndoRedoManager);

			this.FontDialog = new TemplatableEntityDialogViewModel<FontOptions, FontOptionsViewModel>(this, x => new FontOptionsViewModel(x));
			this.FontDialog.SetSelectedCustomEntity(ConfigEditorFontDialog.I.LastAppliedFont ?? FontOptions.Default);
			this.BackgroundDialog = new TemplatableEntityDialogViewModel<CellBackground, CellBackgroundViewModel>(this, x => new CellBackgroundViewModel(x));
			this.BackgroundDialog.SetSelectedCustomEntity(ConfigEditorBackgroundDialog.I.LastAppliedCustomBackground ?? CellBackground.Default);
			this.EditorBorderDialog = new TemplatableEntityDialogViewModel<BorderOptions, BorderOptionsViewModel>(this, x => new BorderOptionsViewModel(x));
			this.EditorBorderDialog.SetSelectedCustomEntity(ConfigEditorBorderDialog.I.LastAppliedCustomBorder ?? new BorderOptions());
		}
	}
}
