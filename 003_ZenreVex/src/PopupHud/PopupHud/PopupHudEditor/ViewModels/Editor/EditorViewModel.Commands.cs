/*
 * Toggles the properties and filters panels, and provides undo and redo commands whose can-execute
 * checks cover a null UndoRedoManager and an empty history.
 */
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.PopupHudEditor
{
	public partial class EditorViewModel
	{
		private void switchIsCollapsedProperties()
		{
			this.IsPropertiesPanelCollapsed = !this.IsPropertiesPanelCollapsed;
		}
		
		private void switchIsCollapsedFilters()
		{
			this.IsFiltersPanelCollapsed = !this.IsFiltersPanelCollapsed;
		}

		/// <summary>
		/// UndoRedoManager is not checked for null here, so this depends on canUndo having passed.
		/// </summary>
		private void undo()
		{
			this.UndoRedoManager.Undo();
		}

		private bool canUndo()
		{
			return this.UndoRedoManager != null && this.UndoRedoManager.HasUndoOperations;
		}

		private void redo()
		{
			this.UndoRedoManager.Redo();
		}

		private bool canRedo()
		{
			return this.UndoRedoManager != null && this.UndoRedoManager.HasRedoOperations;
		}
	}
}
