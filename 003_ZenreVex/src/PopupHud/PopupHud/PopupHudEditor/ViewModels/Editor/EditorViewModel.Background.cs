/*
 * Applies a background chosen in the background dialog to the selected cells of the selected
 * popup's stat page, either as a custom value or as a template, inside an UndoTransaction, then
 * records that choice in the background dialog's config.
 */
using ZenreVex.Common.UndoRedo.Zenmenia;
using Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
	public partial class EditorViewModel
	{
		private void saveBackgroundLastApplied(CellBackground entity, int id)
		{
			ConfigEditorBackgroundDialog.I.LastAppliedCustomBackground = entity;
			ConfigEditorBackgroundDialog.I.LastAppliedTemplatedBackgroundId = id;
			// The template flag is derived from the id: saving with id 0 marks a custom
			// background, while a template's Id of 5 gives true.
			ConfigEditorBackgroundDialog.I.IsLastAppliedTemplatedBackground = id != 0;
			ConfigEditorBackgroundDialog.I.Save();
		}

		public void OnApplyCustomEntityExecute(CellBackground customValue)
		{
			if (this.SelectedPopup == null || this.SelectedPopup.SelectedStatPage == null)
			{
				return;
			}

			// All cell updates are grouped in one transaction on UndoRedoManager.
			using (var transaction = new UndoTransaction(this.UndoRedoManager, "OnApplyCustomEntityExecute"))
			{
				// CloneByProto runs once per cell inside the lambda, and the template argument is
				// null.
				this.SelectedPopup.SelectedStatPage.GetSelectedCells()
					.ForEach(x => x.Background.SetValuesUndoable(customValue.CloneByProto(), null));
			}

			// Runs only after the transaction is disposed, and only when a popup and stat page
			// exist.
			this.saveBackgroundLastApplied(customValue, 0);
		}

		public void OnApplyTemplateExecute(Template<CellBackground> template)
		{
			if (this.SelectedPopup == null || this.SelectedPopup.SelectedStatPage == null)
			{
				return;
			}

			using (var transaction = new UndoTransaction(this.UndoRedoManager, "OnApplyTemplateExecute"))
			{
				this.SelectedPopup.SelectedStatPage.GetSelectedCells()
					.ForEach(x => x.Background.SetValuesUndoable(null, template.CloneByProto()));
			}

			this.saveBackgroundLastApplied(null, template.Id);
		}
	}
}
