/*
 * Applies a font chosen in the font dialog to the selected cells of the selected popup's stat
 * page, either as a custom FontOptions or as a template, inside an UndoTransaction, then stores
 * that choice in the font dialog's config. Only cells whose content implements
 * IHasTemplatableFontOptionsViewModel are changed.
 */
using ZenreVex.Common.UndoRedo.Zenmenia;
using Common;
using System.Linq;
using ZenreVex.Model;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
	public partial class EditorViewModel
	{
		private void saveFontLastApplied(FontOptions entity, int id)
		{
			ConfigEditorFontDialog.I.LastAppliedFont = entity;
			//if entity is applied as a template - templatedFont id needs to be saved
			ConfigEditorFontDialog.I.LastAppliedTemplatedFontId = id;
			// An id of 0 means custom and any other id means template.
			ConfigEditorFontDialog.I.IsLastAppliedTemplatedFont = id != 0;
			ConfigEditorFontDialog.I.Save();
		}

		public void OnApplyCustomEntityExecute(FontOptions entity)
		{
			if (this.SelectedPopup == null || this.SelectedPopup.SelectedStatPage == null)
			{
				return;
			}

			using (var transaction = new UndoTransaction(this.UndoRedoManager, "OnApplyCustomEntityExecute"))
			{
				// Cell contents that don't implement the interface are skipped. A selection with
				// none of them changes nothing, but the last-applied font is still saved.
				this.SelectedPopup.SelectedStatPage.GetSelectedCells()
					.Select(x => x.Content)
					.OfType<IHasTemplatableFontOptionsViewModel>()
					.ForEach(x => x.FontOptions.SetValuesUndoable(entity.CloneByProto(), null));
			}

			this.saveFontLastApplied(entity, 0);
		}

		public void OnApplyTemplateExecute(Template<FontOptions> templatedEntity)
		{
			if (this.SelectedPopup == null || this.SelectedPopup.SelectedStatPage == null)
			{
				return;
			}

			using (var transaction = new UndoTransaction(this.UndoRedoManager, "OnApplyTemplateExecute"))
			{
				this.SelectedPopup.SelectedStatPage.GetSelectedCells()
					.Select(x => x.Content)
					.OfType<IHasTemplatableFontOptionsViewModel>()
					.ForEach(x => x.FontOptions.SetValuesUndoable(null, templatedEntity.CloneByProto()));
			}

			// The custom font is stored as null, and the template's Id sets the templated flag.
			this.saveFontLastApplied(null, templatedEntity.Id);
		}
	}
}
