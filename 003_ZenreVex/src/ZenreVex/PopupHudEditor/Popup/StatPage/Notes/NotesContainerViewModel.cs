/*
 * Exposes a notes container's group title as the bindable NotesGroup. SetModel copies the title
 * in, and GetModel writes it back into the given model and returns that same instance.
 */
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public class NotesContainerViewModel : global::Common.ViewModelBase<NotesContainer>
    {
        public NotesContainerViewModel(NotesContainer model, object parent) : base(model, true, parent)
        {
        }

        public override void SetModel(NotesContainer model)
        {
            NotesGroup = model.NoteGroupTitle;
        }

        public override NotesContainer GetModel(NotesContainer model)
        {
            model.NoteGroupTitle = NotesGroup;
            return model;
        }

        public string NotesGroup
        {
            get { return mNotesGroup; }
            set { mNotesGroup = value; RaisePropertyChanged("NotesGroup"); }
        }
        private string mNotesGroup;
    }
}
