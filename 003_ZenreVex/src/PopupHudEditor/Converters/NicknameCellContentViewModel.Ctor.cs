using System.Linq;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class NicknameCellContentViewModel
    {
        /// <summary>A nickname cell: a text cell whose name is cut to its max length, chosen from 0 (none) to 20.</summary>
        public NicknameCellContentViewModel(NicknameCellContent model, UndoRedoManager undoRedoManager, object parent, bool setModel = true)
            : base(model, undoRedoManager, parent, setModel)
        {
            AvailableLengths = Enumerable.Range(0, 21).ToList();
        }
    }
}
