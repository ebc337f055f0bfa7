/*
 * Edits a quick-notes group's notes as child view models and writes them back. SetModel wraps the
 * model's notes in a list view model, and GetModel copies them back into the model. Save stores
 * the result through the repository and then publishes a change event.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using ZenreVex.Properties;
using System.Linq;

namespace ZenreVex.DataView
{
	public class QuickNotesSettingsViewModel : ViewModelBase<NoteGroupQuickNotes>
	{
		private ListViewModel<QuickNote, QuickNoteViewModel> quickNotes;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public QuickNotesSettingsViewModel(NoteGroupQuickNotes model, bool setModel = true, object parent = null)
			: base(model, setModel, parent)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void SetModel(NoteGroupQuickNotes model)
		{
			// Each call creates a new undo/redo manager, so loading a model starts an empty edit
			// history.
			QuickNotes = new ListViewModel<QuickNote, QuickNoteViewModel>(model.QuickNotes, new UndoRedoManager(), x => new QuickNoteViewModel(x, true, null));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override NoteGroupQuickNotes GetModel(NoteGroupQuickNotes model)
		{
			// Notes with blank text are dropped on the way back; for example, texts "a", "" and "
			// " leave only "a".
			model.QuickNotes = QuickNotes.GetModel().Where(x => !string.IsNullOrWhiteSpace(x.Text)).ToList();
			return model;
		}

		public ListViewModel<QuickNote, QuickNoteViewModel> QuickNotes
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return quickNotes;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				quickNotes = value;
				// Notifies bindings when SetModel swaps in a new list.
				RaisePropertyChanged("QuickNotes");
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Save()
		{
			Workflow.Get<QuickNotesRepository>().Save(GetModel());
			// Publishing follows the repository save, so listeners are notified after the store
			// call.
			Workflow.EventAggregator.GetEvent<QuickNotesChanged>().Publish(Model);
		}
	}
}
