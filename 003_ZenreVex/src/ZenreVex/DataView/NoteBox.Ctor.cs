using System.Windows;

namespace ZenreVex.DataView
{
    public partial class NoteBox
    {
        /// <summary>
        /// A note's text box: typing (key up, after the key changed the text) updates IsEmpty and marks the note dirty,
        /// as a mouse-up does; a hand dragged in (from a HandView) is inserted where it is dropped. The text editor of a
        /// RichTextBox handles DragOver and Drop itself, so those two are joined for handled events too.
        /// </summary>
        public NoteBox()
        {
            KeyDown += OnDataBlockBoxRichTextBoxKeyDown;
            KeyUp += OnKeyboardEvent;
            MouseUp += NoteBoxMouseUp;
            AddHandler(DragOverEvent, new DragEventHandler(DataBlockBoxRichTextBoxDragOver), true);
            AddHandler(DropEvent, new DragEventHandler(DataBlockBoxRichTextBoxDrop), true);
        }
    }
}
