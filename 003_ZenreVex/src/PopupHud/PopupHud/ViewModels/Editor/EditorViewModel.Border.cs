/*
 * Applies a border to the selected cells of the selected popup's stat page, either as a custom
 * BorderOptions or as a template, then saves that choice to the border dialog's config. The work
 * is handed to each stats table's SetBorderToSelectedCells rather than done cell by cell here.
 */
using ZenreVex.Common.UndoRedo.Zenmenia;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
	public partial class EditorViewModel
	{
		private void saveBorderLastApplied(BorderOptions entity, int id)
		{
			ConfigEditorBorderDialog.I.LastAppliedCustomBorder = entity;
			ConfigEditorBorderDialog.I.LastAppliedTemplatedBorderId = id;
			ConfigEditorBorderDialog.I.IsLastAppliedTemplatedBorder = id != 0;
			ConfigEditorBorderDialog.I.Save();
		}

		public void OnApplyCustomEntityExecute(BorderOptions entity)
		{
			if (this.SelectedPopup == null || this.SelectedPopup.SelectedStatPage == null)
			{
				return;
			}

			using (var transaction = new UndoTransaction(this.UndoRedoManager, ""))
			{
				// Each stats table applies the border to its own selected cells. The entity is
				// passed as it is, without CloneByProto, and null fills the template slot.
				this.SelectedPopup.SelectedStatPage.GetStatsTables()
					.ForEach(x => x.SetBorderToSelectedCells(entity, null));
			}

			this.saveBorderLastApplied(entity, 0);
		}
		
		public void OnApplyTemplateExecute(Template<BorderOptions> template)
		{
			if (this.SelectedPopup == null || this.SelectedPopup.SelectedStatPage == null)
			{
				return;
			}

			using (var transaction = new UndoTransaction(this.UndoRedoManager, ""))
			{
				this.SelectedPopup.SelectedStatPage.GetStatsTables()
					.ForEach(x => x.SetBorderToSelectedCells(null, template));
			}

			// saveBorderLastApplied treats id 0 as custom, so the template's Id sets the templated
			// flag.
			this.saveBorderLastApplied(null, template.Id);
		}
	}
}
