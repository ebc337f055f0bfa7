/*
 * Binds a HandsContainer model to the inherited filter-holding behaviour and only passes its
 * constructor arguments through.
 */
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public class HandsContainerViewModel : FilterContainerViewModel<HandsContainer>
    {


        public HandsContainerViewModel(HandsContainer model, UndoRedoManager undoRedoManager, object parent) : base(model, undoRedoManager, parent)
        {
        }
    }
}
