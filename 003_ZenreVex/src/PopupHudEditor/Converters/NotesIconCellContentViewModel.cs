/*
 * Wraps a notes-icon cell model that has no editable state of its own, so SetModel copies nothing
 * and GetModel returns the given model unchanged.
 */
using System.Windows.Controls;
using ZenreVex.Model;
using ZenreVex.Properties;
using Common;

namespace ZenreVex.PopupHudEditor 
{
    public class NotesIconCellContentViewModel : ViewModelBase<NotesIconCellContent>
    {
        /// <summary>
        /// The model, setModel flag and parent go straight to the base class.
        /// </summary>
        public NotesIconCellContentViewModel(NotesIconCellContent model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {

        }

        public override void SetModel(NotesIconCellContent model)
        {
        }

        public override NotesIconCellContent GetModel(NotesIconCellContent model)
        {
            return model;
        }
    }
}
