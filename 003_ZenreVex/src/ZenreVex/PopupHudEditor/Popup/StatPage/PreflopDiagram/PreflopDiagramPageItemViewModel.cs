/*
 * After the page item is resized, snaps the diagram to the nearest allowed size for the new width.
 * It tells the diagram view-model only when that size differs.
 */
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.DataView;

namespace ZenreVex.PopupHudEditor
{
    public partial class PreflopDiagramPageItemViewModel : StatPageItemViewModel
    {
        private readonly PreflopDiagramViewModel _viewModel;
        private readonly UndoRedoManager _undoRedoManager;

        public override void Shift(DeltaSize delta)
        {
            base.Shift(delta);
            var newSize = PreflopDiagramAllowedSizes.GetNearestSize(Bounds.Width);
            if (newSize.Id != _viewModel.SizeId)
                _viewModel.SetSize(newSize);
        }
    }
}
