using Common.ObjectCopier;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class DisplayOptionsViewModel
    {
        /// <summary>
        /// The display conditions of a cell or page item. SetModel raises ModelUpdated and the ranges raise Changed
        /// before anyone has subscribed, so both start with an empty handler.
        /// </summary>
        public DisplayOptionsViewModel(DisplayOptions model)
            : base(model, false)
        {
            ModelUpdated += () => { };
            Changed += () => { };
            SetModel(model);
        }

        /// <summary>Takes other display conditions; the undo step puts a copy of the current ones back.</summary>
        public void SetModel(DisplayOptions model, UndoRedoManager undoRedoManager, IObjectCopier copier)
        {
            var modelBuf = copier.Clone(GetModel());
            undoRedoManager.Push(x => x.SetModel(modelBuf, undoRedoManager, copier), this, "DisplayOptions.SetModel");
            Model = model;
            SetModel(model);
        }
    }
}
