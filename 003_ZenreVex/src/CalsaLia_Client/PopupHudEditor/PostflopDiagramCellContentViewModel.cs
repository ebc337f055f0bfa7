/*
 * Maps a stored postflop diagram cell model to and from editable view-model state, and handles
 * dragging within that cell. Filter, parent-cell and drag changes go through the shared
 * UndoRedoManager so they can be undone. A drag gesture runs OnDragStarted, then OnDragDelta for
 * each move, then OnDragCompleted. OnDragDelta clamps the resized area to bounds supplied by
 * ParentCell and converts it into a margin inside that cell. Filters arrive either directly or by
 * dropping another stats cell, and both routes end in the undoable SetFilter.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class PostflopDiagramCellContentViewModel : ViewModelBase<PostflopDiagramCellContent>, IDragObserverViewModel,
        IResizableCellContent, IFilterContainer, IDropReceiver<Filter>, IDropReceiver<StatsTableCellViewModel>
    {
        private readonly UndoRedoManager m_undoRedoManager;
        private StatsTableCellViewModel m_parentCell;
        private readonly IDragObserver m_dragObserver;
        private int m_filterId;
        private Thickness m_containerMargin;
        private RectViewModel m_resizingContainerBounds;
        private RectViewModel m_highlightingRectBounds;
        private bool m_isVertical;
        private bool m_showPercents;
        private bool m_showHandsCount;
        private bool m_showWeakHandsPercent;
        private bool m_indicatorsHasEqualSizes;
        private bool m_divideValuesByWtsd;
        private string m_filterName;

        public StatsTableCellViewModel ParentCell
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_parentCell;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_parentCell = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(PostflopDiagramCellContent model)
        {
            // Assigning FilterId also resolves the filter and refreshes FilterName. ShowHandsCount
            // is assigned after ShowPercents, so a model with both flags true ends with only
            // ShowHandsCount true.
            FilterId = model.FilterId;
            IsVertical = model.IsVertical;
            ShowPercents = model.ShowPercents;
            ShowHandsCount = model.ShowHandsCount;
            ShowWeakHandsPercent = model.ShowWeakHandsPercent;
            IndicatorsHasEqualSizes = model.IndicatorsHasEqualSizes;
            DivideValuesByWtsd = model.DivideValuesByWtsd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PostflopDiagramCellContent GetModel(PostflopDiagramCellContent model)
        {
            // Writes into the caller's instance and returns that same instance rather than
            // creating a new one.
            model.FilterId = FilterId;
            model.IsVertical = IsVertical;
            model.ShowPercents = ShowPercents;
            model.ShowHandsCount = ShowHandsCount;
            model.ShowWeakHandsPercent = ShowWeakHandsPercent;
            model.IndicatorsHasEqualSizes = IndicatorsHasEqualSizes;
            model.DivideValuesByWtsd = DivideValuesByWtsd;

            return model;
        }


        public int FilterId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_filterId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_filterId = value;

                // The resolved filter may be null, and the null-conditional then leaves FilterName
                // null instead of throwing.
                var filter = value.GetEntity<Filter>();

                FilterName = filter?.Name;

                RaisePropertyChanged(nameof(FilterId));
            }
        }

        [CompareIgnore]
        public Thickness ContainerMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_containerMargin;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_containerMargin = value;

                RaisePropertyChanged(nameof(ContainerMargin));
            }
        }

        [CompareIgnore]
        public RectViewModel ResizingContainerBounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_resizingContainerBounds;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_resizingContainerBounds = value;

                RaisePropertyChanged(nameof(ResizingContainerBounds));
            }
        }

        [CompareIgnore]
        public RectViewModel HighlightingRectBounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_highlightingRectBounds;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_highlightingRectBounds = value;

                RaisePropertyChanged(nameof(HighlightingRectBounds));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParentCell(StatsTableCellViewModel cell)
        {
            var parentCellBuf = ParentCell;
            // The previous parent is captured before it is overwritten, so undo restores it by
            // calling SetParentCell again.
            m_undoRedoManager.Push(x => x.SetParentCell(parentCellBuf), this, "");

            ParentCell = cell;
        }

        public bool IsVertical
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_isVertical;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_isVertical = value;

                RaisePropertyChanged(nameof(IsVertical));
            }
        }

        public bool ShowPercents
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_showPercents;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_showPercents = value;

                // Percents and hands count exclude each other. Only a true value clears the other
                // flag, and clearing passes false, so the two setters never call each other in a
                // loop.
                if (value)
                    ShowHandsCount = false;

                RaisePropertyChanged("ShowPercents");
            }
        }

        public bool ShowHandsCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_showHandsCount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_showHandsCount = value;

                // Mirror of the ShowPercents rule: turning on the hands count switches percents
                // off.
                if (value)
                    ShowPercents = false;

                RaisePropertyChanged("ShowHandsCount");
            }
        }

        public bool ShowWeakHandsPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_showWeakHandsPercent;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_showWeakHandsPercent = value;

                RaisePropertyChanged(nameof(ShowWeakHandsPercent));
            }
        }

        public bool IndicatorsHasEqualSizes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_indicatorsHasEqualSizes;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_indicatorsHasEqualSizes = value;

                RaisePropertyChanged(nameof(IndicatorsHasEqualSizes));
            }
        }

        public bool DivideValuesByWtsd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_divideValuesByWtsd;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_divideValuesByWtsd = value;

                RaisePropertyChanged(nameof(DivideValuesByWtsd));
            }
        }

        public string FilterName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_filterName;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_filterName = value;

                RaisePropertyChanged(nameof(FilterName));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDragStarted(double actualWidth, double actualHeight)
        {
            m_dragObserver.OnDragStarted();
            // The drag starts from a zero margin and from bounds at the origin sized to the
            // current actual size, so later deltas are applied to the full area.
            ContainerMargin = new Thickness();
            ResizingContainerBounds = new RectViewModel(new Rect(0, 0, actualWidth, actualHeight));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDragCompleted()
        {
            // The observer's completion work and the resets run inside one UndoTransaction on the
            // same manager, which is closed when the using block ends.
            using (new UndoTransaction(m_undoRedoManager, "PostlopDiagram.OnDragCompleted"))
            {
                m_dragObserver.OnDragCompleted();

                ContainerMargin = new Thickness();
                // An empty rect clears the highlight that was shown during the drag.
                HighlightingRectBounds = new RectViewModel(new Rect());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDragDelta(double shiftX, double shiftY, HorizontalAlignment thumbHorizontalAlignment,
            VerticalAlignment thumbVerticalAlightment)
        {
            var deltaSize = ResizingHelper.GetShiftDeltaSize(shiftX, shiftY, thumbHorizontalAlignment, thumbVerticalAlightment);

            // A stretched thumb on either axis is ignored, so the bounds and margin stay as they
            // were.
            if (thumbHorizontalAlignment == HorizontalAlignment.Stretch || thumbVerticalAlightment == VerticalAlignment.Stretch)
                return;

            var maxBounds = ParentCell.GetMaxResizingContainerBounds();
            // Width and height are floored at zero before clamping, so a large inward drag cannot
            // produce a negative size.
            var newBounds = new Rect(ResizingContainerBounds.X + deltaSize.X, ResizingContainerBounds.Y + deltaSize.Y,
                Math.Max(0, ResizingContainerBounds.Width + deltaSize.Width),
                Math.Max(0, ResizingContainerBounds.Height + deltaSize.Height));
            var minBounds = ParentCell.GetMinResizingContainerBounds();

            // Each coordinate is clamped separately to the range between the parent cell's minimum
            // and maximum bounds. For example, with minimum X 0 and maximum X 50, a proposed X of
            // 70 becomes 50.
            ResizingContainerBounds =
                new RectViewModel(new Rect(Math.Min(maxBounds.X, Math.Max(minBounds.X, newBounds.X)),
                    Math.Min(maxBounds.Y, Math.Max(minBounds.Y, newBounds.Y)),
                    Math.Min(maxBounds.Width, Math.Max(minBounds.Width, newBounds.Width)),
                    Math.Min(maxBounds.Height, Math.Max(minBounds.Height, newBounds.Height))));

            // The left and top margins equal the bounds' offset. The right and bottom margins are
            // whatever remains of the parent's actual size. With a parent width of 100, X of 10
            // and width of 60, the right margin is 30.
            ContainerMargin = new Thickness(ResizingContainerBounds.X, ResizingContainerBounds.Y,
                -ResizingContainerBounds.X - ResizingContainerBounds.Width + ParentCell.ActualWidth,
                -ResizingContainerBounds.Y - ResizingContainerBounds.Height + ParentCell.ActualHeight);

            m_dragObserver.OnDragDelta();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFilter(Filter filter)
        {
            var filterIdBuf = FilterId;
            // The old filter is stored by id and looked up again when undo runs, rather than
            // keeping the Filter object itself.
            m_undoRedoManager.Push(x => x.SetFilter(filterIdBuf.GetEntity<Filter>()), this,
                "PostflopDiagram.SetFilter");

            // A null filter is stored as id 0 with a null name.
            FilterId = filter?.Id ?? 0;
            FilterName = filter?.Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnDragOver(Filter obj)
        {
            // Any cell highlighting is cleared, and a dropped Filter is always accepted.
            ParentCell.ParentTable.UnhighlightAllCells();

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Receive(Filter filter)
        {
            SetFilter(filter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnDragOver(StatsTableCellViewModel cell)
        {
            ParentCell.ParentTable.UnhighlightAllCells();

            // A dragged cell is accepted only if its content implements
            // IMultiEntityContainer<Filter>.
            return cell.Content is IMultiEntityContainer<Filter>;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Receive(StatsTableCellViewModel cell)
        {
            // Takes the filter id from the dragged cell and applies it through SetFilter, so this
            // drop can be undone too.
            SetFilter(cell.GetFilterId().GetEntity<Filter>());
        }
    }
}
