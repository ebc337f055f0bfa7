/*
 * Extends the filter container view-model with a diagram size kept both as an id and as its edge
 * length. SetModel loads the size before the filter. GetModel writes SizeId and then lets the base
 * write FilterId. SetSize and the increment and decrement steps each change SizeId and Edge
 * together and store the chosen id as ConfigPreflopDiagram's last-created diagram size.
 */
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class PreflopDiagramViewModel : FilterContainerViewModel<PreflopDiagramOptions>
    {
        private readonly UndoRedoManager _undoRedoManager;
        private int _sizeId;
        private double _edge;

        public override PreflopDiagramOptions GetModel(PreflopDiagramOptions model)
        {
            model.SizeId = SizeId;
            return base.GetModel(model);
        }

        public override void SetModel(PreflopDiagramOptions model)
        {
            SizeId = model.SizeId;
            // Edge is looked up from the id rather than read from the model, so on load it matches
            // the allowed-size table.
            Edge = PreflopDiagramAllowedSizes.GetPreflopDiagramSize(model.SizeId).Edge;
            base.SetModel(model);
        }

        public int SizeId
        {
            get => _sizeId;
            set
            {
                _sizeId = value;
                RaisePropertyChanged(nameof(SizeId));
            }
        }

        public double Edge
        {
            get => _edge;
            set
            {
                _edge = value;
                RaisePropertyChanged(nameof(Edge));
            }
        }

        public System.Windows.Input.ICommand IncrementSizeCommand { get; set; }
        public System.Windows.Input.ICommand DecrementSizeCommand { get; set; }

        /// <summary>
        /// Called by the page item when a resize snaps to a different allowed size.
        /// </summary>
        public void SetSize(PreflopDiagramSize size)
        {
            SizeId = size.Id;
            Edge = size.Edge;
            ConfigPreflopDiagram.I.LastCreatedDiagramSizeId = size.Id;
        }

        public void IncrementSizeExecute()
        {
            // Takes the first entry in list order whose edge exceeds the current one. With edges
            // 100, 150 and 200 and Edge 150, it moves to 200; when no edge is larger, nothing
            // changes.
            foreach (var size in PreflopDiagramAllowedSizes.Sizes)
            {
                if (size.Edge > Edge)
                {
                    SizeId = size.Id;
                    Edge = size.Edge;
                    ConfigPreflopDiagram.I.LastCreatedDiagramSizeId = size.Id;
                    return;
                }
            }
        }

        public void DecrementSizeExecute()
        {
            // Walks the list backwards and takes the first edge smaller than the current one. With
            // edges 100, 150 and 200 and Edge 150, it moves to 100; when none is smaller, nothing
            // changes.
            for (var i = PreflopDiagramAllowedSizes.Sizes.Count - 1; i >= 0; i--)
            {
                var size = PreflopDiagramAllowedSizes.Sizes[i];
                if (size.Edge < Edge)
                {
                    SizeId = size.Id;
                    Edge = size.Edge;
                    ConfigPreflopDiagram.I.LastCreatedDiagramSizeId = size.Id;
                    return;
                }
            }
        }
    }
}
