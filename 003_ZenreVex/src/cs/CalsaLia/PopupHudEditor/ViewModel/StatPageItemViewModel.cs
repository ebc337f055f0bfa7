/*
 * View model for one positioned item on a stat page of the popup HUD editor. It holds bounds,
 * display options, border and a single content child, and maps them to and from a StatPageItem
 * model. During a drag, OnDragStarted opens an undo transaction, and each OnDragDelta turns the
 * thumb's alignment into a DeltaSize that Shift applies and records for undo. OnDragCompleted then
 * closes the transaction. Geometry helpers walk the Parent chain upward to get root-relative and
 * visible bounds, and MassClone builds a copy with cloned content.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatPageItemViewModel : ViewModelBase<StatPageItem>, IHasDisplayOptionsViewModel, ISelectable<StatPageItemViewModel>, ISelectable, IParent, IDragObserverViewModel, IMassCloneable, IHasIsDisplayOptionsHidden
    {
        /// <summary>
        /// Receives every undo operation pushed by Shift and SetBounds, and the transaction that
        /// groups a whole drag.
        /// </summary>
        public readonly UndoRedoManager UndoRedoManager;

        #region Events
        public event Action<StatPageItemViewModel> Selected;
        public event Action<StatPageItemViewModel> Unselected;
        #endregion Events

        #region Methods

        /// <summary>
        /// Rounds the incoming bounds. A null model DisplayOptions is replaced by a fresh default
        /// object, so the view always edits a non-null instance. The marker starts visible only
        /// when the model carried non-default options, and the Changed subscription keeps it in
        /// sync afterwards.
        /// </summary>
        public override void SetModel(StatPageItem model)
        {
            Bounds = new RectViewModel(model.Bounds.Rounded());
            DisplayOptions = new DisplayOptionsViewModel(model.DisplayOptions ?? new DisplayOptions());
            
            IsDisplayOptionsMarkerShown = model.DisplayOptions != null && !model.DisplayOptions.IsDefault();
            DisplayOptions.Changed += UpdateIsMarkerShown;
            Border = new BorderOptionsViewModel(model.Border);
            IsDisplayOptionsHidden = model.IsDisplayOptionsHidden;
        }

        /// <summary>
        /// Content must be set before this is called, because its model is cast to ProtoObject and
        /// stored as the item's content.
        /// </summary>
        public override StatPageItem GetModel(StatPageItem model)
        {
            SetToModel(model);
            model.Content = (ProtoObject)Content.GetModelBase();
            return model;
        }

        /// <summary>
        /// Writes only bounds, display options and border, not Content, which lets MassClone reuse
        /// it on an empty StatPageItem. Default options are stored as null, mirroring the fallback
        /// in SetModel, so a missing value and a default value round-trip the same way.
        /// </summary>
        private StatPageItem SetToModel(StatPageItem item)
        {
            item.Bounds = Bounds.GetModel().Rounded();
            item.DisplayOptions = DisplayOptions.GetModel();
            if (item.DisplayOptions.IsDefault())
            {
                item.DisplayOptions = null; // For backward compatibility, may be deleted in future
            }
            item.Border = Border.GetModel();
            return item;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// A new Guid is generated per view model instance. SetModel does not read it from the
        /// model and GetModel does not write it back.
        /// </summary>
        public Guid IdInPage { get; set; } = Guid.NewGuid();

        public double MinWidth
        {
            get { return minWidth; }
            set
            {
                minWidth = value;
                RaisePropertyChanged(nameof(MinWidth));
            }
        }
        public double MinHeight
        {
            get { return minHeight; }
            set
            {
                minHeight = value;
                RaisePropertyChanged(nameof(MinHeight));
            }
        }

        public RectViewModel Bounds
        {
            get { return bounds; }
            set
            {
                bounds = value;
                RaisePropertyChanged(nameof(Bounds));
            }
        }

        public DisplayOptionsViewModel DisplayOptions
        {
            get { return displayOptions; }
            set
            {
                displayOptions = value;
                RaisePropertyChanged(nameof(DisplayOptions));
            }
        }

        public bool IsDisplayOptionsHidden
        {
            get { return isDisplayOptionsHidden; }
            set
            {
                isDisplayOptionsHidden = value;
                RaisePropertyChanged(nameof(IsDisplayOptionsHidden));
            }
        }

        // We use Parent = this in childs ViewModelItem, to enable bindings to ancestor
        public ViewModelBase Content
        {
            get { return content; }
            set
            {
                content = value;
                // The parent link set here is what GetBoundsRelativeToRoot and FindParent follow
                // upward. Assigning null leaves the old content's Parent untouched.
                if (value != null)
                    content.Parent = this;
                RaisePropertyChanged(nameof(Content));
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Selected or Unselected fires on every assignment, even when the value is
                // unchanged, while PropertyChanged fires only on a real change. For example,
                // setting true twice raises Selected twice but PropertyChanged once.
                if (value) Selected?.Invoke(this);
                else Unselected?.Invoke(this);

                if (isSelected == value)
                    return;

                isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public void Select()
        {
            IsSelected = true;
        }

        public bool IsEdgeResizingAllowed
        {
            get { return isEdgeResizingAllowed; }
            set
            {
                isEdgeResizingAllowed = value;
                RaisePropertyChanged(nameof(IsEdgeResizingAllowed));
            }
        }

        public bool IsDisplayOptionsMarkerShown
        {
            get { return isMarkerShown; }
            set
            {
                isMarkerShown = value;
                RaisePropertyChanged(nameof(IsDisplayOptionsMarkerShown));
            }
        }

        public BorderOptionsViewModel Border
        {
            get { return borderOpions; }
            set
            {
                borderOpions = value;
                RaisePropertyChanged(nameof(Border));
            }
        }

        public ICommand CopyPageItemCommand
        {
            get { return copyPageItemCommand; }
            set { copyPageItemCommand = value; }
        }

        #endregion Properties

        #region Fields
        /// <summary>
        /// Lower limits for moving the item, compared strictly in the move branch of OnDragDelta.
        /// </summary>
        public double MinXPosition;
        public double MinYPosition;

        private double minWidth;
        private double minHeight;
        private RectViewModel bounds;
        private DisplayOptionsViewModel displayOptions;
        private bool isDisplayOptionsHidden;
        private ViewModelBase content;
        private bool isSelected;
        private bool isEdgeResizingAllowed;
        private bool isMarkerShown;

        private BorderOptionsViewModel borderOpions;

        public IDragObserver DragObserver;

        protected Rect PreviewDragBounds;

        /// <summary>
        /// Set when the item is auto-sized (NaN width or height), so the drag works on the rendered
        /// size and NaN is restored when the drag completes.
        /// </summary>
        protected bool IsBoundsNan;
        private UndoTransaction transaction;
        private ICommand copyPageItemCommand;
        #endregion Fields

        #region Methods

        /// <summary>
        /// Must run before any OnDragDelta, because it creates DragObserver and the transaction
        /// that the delta and completion steps use. All Shift operations pushed during the drag
        /// fall inside this transaction.
        /// </summary>
        public virtual void OnDragStarted(double actualWidth, double actualHeight)
        {
            DragObserver = new StatPageItemDragObserver(this);
            DragObserver.OnDragStarted();
            PreviewDragBounds = Bounds.GetModel();
            if (double.IsNaN(Bounds.Width) || double.IsNaN(Bounds.Height))
            {
                IsBoundsNan = true;
                Bounds.Width = actualWidth;
                Bounds.Height = actualHeight;
            }
            transaction = new UndoTransaction("");
            UndoRedoManager.StartTransaction(transaction);
        }

        /// <summary>
        /// Putting NaN back lets the item return to automatic sizing after the drag. Closing the
        /// transaction afterwards makes the whole drag undo as one step.
        /// </summary>
        public virtual void OnDragCompleted()
        {
            DragObserver.OnDragCompleted();
            if (IsBoundsNan)
            {
                Bounds.Width = double.NaN;
                Bounds.Height = double.NaN;
                IsBoundsNan = false;
            }
            UndoRedoManager.EndTransaction(transaction);
        }

        public void OnDragDelta(double shiftX, double shiftY, System.Windows.HorizontalAlignment thumbHorizontalAlignment,
            System.Windows.VerticalAlignment thumbVerticalAlightment)
        {
            DeltaSize delta = null;

            // The thumb's alignment selects which edge or corner is dragged. Edge thumbs drop the
            // whole step if the size would fall below the minimum instead of clamping it. For
            // example, with Width 100, MinWidth 20 and shiftX 90 on the left thumb, 100 - 90 = 10
            // < 20, so delta stays null and nothing moves.
            if (thumbHorizontalAlignment == HorizontalAlignment.Left &&
                thumbVerticalAlightment == VerticalAlignment.Center)
            {
                if (Bounds.Width - shiftX >= MinWidth)
                    delta = new DeltaSize(shiftX, 0, -shiftX, 0);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Center &&
                thumbVerticalAlightment == VerticalAlignment.Top)
            {
                if (Bounds.Height - shiftY >= MinHeight)
                    delta = new DeltaSize(0, shiftY, 0, -shiftY);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Right &&
                thumbVerticalAlightment == VerticalAlignment.Center)
            {
                if (Bounds.Width + shiftX >= MinWidth)
                    delta = new DeltaSize(0, 0, shiftX, 0);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Center &&
                thumbVerticalAlightment == VerticalAlignment.Bottom)
            {
                if (Bounds.Height + shiftY >= MinHeight)
                    delta = new DeltaSize(0, 0, 0, shiftY);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Left &&
                thumbVerticalAlightment == VerticalAlignment.Top)
            {
                // Corner thumbs skip the minimum-size check, and Shift's Math.Max clamp enforces
                // the minimum instead.
                delta = new DeltaSize(shiftX, shiftY, -shiftX, -shiftY);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Left &&
                thumbVerticalAlightment == VerticalAlignment.Bottom)
            {
                delta = new DeltaSize(shiftX, 0, -shiftX, shiftY);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Right &&
                thumbVerticalAlightment == VerticalAlignment.Top)
            {
                delta = new DeltaSize(0, shiftY, shiftX, -shiftY);
            }
            else if (thumbHorizontalAlignment == HorizontalAlignment.Right &&
                thumbVerticalAlightment == VerticalAlignment.Bottom)
            {
                delta = new DeltaSize(0, 0, shiftX, shiftY);
            }
            else
            {
                // Any other alignment pair, such as center/center, is treated as a move. The step
                // is applied only if both new coordinates strictly exceed MinXPosition and
                // MinYPosition, otherwise it is ignored.
                var newX = Bounds.X + shiftX;
                var newY = Bounds.Y + shiftY;

                if (newX > MinXPosition && newY > MinYPosition)
                {
                    delta = new DeltaSize(shiftX, shiftY, 0, 0);
                }
            }
            // The observer is notified only after a shift is actually applied. Subclasses can veto
            // a step through CanShift.
            if (delta != null && CanShift(delta))
            {
                Shift(delta);
                DragObserver.OnDragDelta();
            }
        }

        // range of shift - mouse position shift in last function call
        public virtual bool CanShift(DeltaSize delta)
        {
            // The base implementation accepts every delta.
            return true;
        }

        /// <summary>
        /// The undo operation is pushed before the bounds change. The undo replays the negated
        /// delta through Shift itself, so undoing also pushes an operation onto the manager.
        /// </summary>
        public virtual void Shift(DeltaSize delta)
        {
            var curWidth = Bounds.Width;
            var curheight = Bounds.Height;

            void undo(StatPageItemViewModel x)
            {
                var revertWidth = false;
                var revertHeight = false;
                // If the item has returned to auto-size (NaN) since the shift, adding the inverse
                // delta to NaN would stay NaN. So the width captured before the shift is set
                // temporarily, and NaN is restored after the inverse shift.
                if (double.IsNaN(x.Bounds.Width))
                {
                    x.Bounds.Width = curWidth;
                    revertWidth = true;
                }

                if (double.IsNaN(x.Bounds.Height))
                {
                    x.Bounds.Height = curheight;
                    revertHeight = true;
                }

                this.Shift(delta.GetMultiplied(-1));

                if (revertWidth)
                {
                    x.Bounds.Width = Double.NaN;
                }

                if (revertHeight)
                {
                    x.Bounds.Height = Double.NaN;
                }
            }
            
            UndoRedoManager.Push(new UndoRedoOperation<StatPageItemViewModel>(undo), this, "");
            
            Bounds.X += delta.X;
            Bounds.Y += delta.Y;
            Bounds.Width += delta.Width;
            // Size is clamped to the minimum after the delta is added. For example, Width 30 with
            // delta.Width -15 and MinWidth 20 gives 15, which is clamped to 20.
            Bounds.Width = Math.Max(Bounds.Width, MinWidth).RoundDeviation();
            Bounds.Height += delta.Height;
            Bounds.Height = Math.Max(Bounds.Height, MinHeight).RoundDeviation();
            Bounds.X = Bounds.X.RoundDeviation();
            Bounds.Y = Bounds.Y.RoundDeviation();
        }

        /// <summary>
        /// The undo reapplies the rectangle returned by Bounds.GetModel(bounds) before the new
        /// bounds are set, going back through SetBounds so that it is recorded as well.
        /// </summary>
        public void SetBounds(Rect bounds)
        {
            Rect boundsBuf = Bounds.GetModel(bounds);

            void undo(StatPageItemViewModel x)
            {
                x.SetBounds(boundsBuf);
            }

            UndoRedoManager.Push(new UndoRedoOperation<StatPageItemViewModel>(undo), this, "SetBounds");
            Bounds.SetModel(bounds);
        }

        /// <summary>
        /// Yields exactly one child, which may be null when no content is set.
        /// </summary>
        public IEnumerable<object> GetChildren()
        {
            yield return Content;
        }

        // Gap between content borders. We use it for several things:
        // - adjust content size to bounds (bounds include gaps and content must not be placed into this space)
        // - between content for bindings
        // - navigation between object and containers
        public Thickness GetGapBetweenContent()
        {
            // Content other than a popup gets a uniform gap of 2. A popup supplies its own
            // non-working-area thickness.
            if (!(Content is PopupViewModel))
                return new Thickness(2);
            PopupViewModel serializablePopup = Content.Cast<PopupViewModel>();
            return serializablePopup.GetNonWorkingAreaThickness();
        }

        /// <summary>
        /// Adds each StatPageItemViewModel ancestor's position plus 2, the same gap
        /// GetGapBetweenContent returns for non-popup content, and each popup ancestor's top-left
        /// frame thickness. For example, an item at (10,10) inside a parent item at (50,40) becomes
        /// (62,52) before higher ancestors are added.
        /// </summary>
        public Rect GetBoundsRelativeToRoot()
        {
            Rect result = Bounds.GetModel();
            object parent = Parent;
            while (parent != null)
            {
                if (parent is StatPageItemViewModel myParent) // this is strictly StatPageItemViewModel, because Content may be StatPageItemViewModel too
                {
                    RectViewModel parentBounds = myParent.Bounds;
                    result = result.Shift(parentBounds.X + 2, parentBounds.Y + 2);
                }

                // Hack to set coordinates relative to Popup, we have no relative coordinates at all
                if (parent is PopupViewModel)
                {
                    var gap = parent.Cast<PopupViewModel>().GetNonWorkingAreaThickness();
                    result = result.Shift(gap.Left, gap.Top);
                }
                
                // The walk stops at the first ancestor that does not implement IHasParent.
                if (parent is IHasParent hasParent)
                    parent = hasParent.Parent;
                else
                    parent = null;
            }

            return result;
        }

        public Rect GetVisibleBoundsRelativeToRoot()
        {
            Rect boundsRelativeToRoot = GetBoundsRelativeToRoot();
            Rect visibleBounds = GetVisibleBounds();
            // An empty rect means the item is fully clipped by its ancestors. Otherwise the
            // position comes from the root-relative bounds and the size from the clipped bounds.
            if (visibleBounds == default(Rect))
                return default(Rect);

            return new Rect(boundsRelativeToRoot.X, boundsRelativeToRoot.Y,
                visibleBounds.Width, visibleBounds.Height);
        }

        /// <summary>
        /// Clips the item recursively against its nearest item ancestor's visible size, using its
        /// own X and Y as offsets within that parent. For example, with a parent visible width of
        /// 100, X 70 and Width 50, the visible width is 30.
        /// </summary>
        public Rect GetVisibleBounds()
        {
            StatPageItemViewModel parent = this.FindParent<StatPageItemViewModel>();
            if (parent == null)
                return Bounds.GetModel();

            Rect parentVisibleBounds = parent.GetVisibleBounds();
            double actualWidth = Math.Min(Bounds.Width, parentVisibleBounds.Width - Bounds.X);
            double actualHeight = Math.Min(Bounds.Height, parentVisibleBounds.Height - Bounds.Y);

            // The negated comparison also treats NaN sizes as not visible, because comparisons
            // with NaN are false.
            if (!(actualHeight > 0) || !(actualWidth > 0))
                return new Rect();

            return new Rect(Bounds.X, Bounds.Y, actualWidth, actualHeight);
        }

        public bool HasVisibleBounds()
        {
            return GetVisibleBounds() != new Rect();
        }

        public ViewModelBase MassClone(MassCloneDialogResult dialogResult, object parent, MassCloneHelper massCloneHelper)
        {
            ViewModelBase content;

            // Copies bounds, options and border into a fresh model and clones it. Content is
            // cloned separately below.
            StatPageItem massClonedItem = SetToModel(new StatPageItem()).CloneByProto();

            if (Content is IMassCloneable)
            {
                // Nested cloneable content receives a null parent. Its parent link comes from the
                // Content setter when the new view model is built.
                content = Content.Cast<IMassCloneable>().MassClone(dialogResult, null, massCloneHelper);
            } 
            else if (Content is IFilterContainer)
            {
                // For filter containers, the referenced filter is cloned through the helper and
                // the copy points at the new filter's id. If the lookup returns no filter, the
                // copied id is kept.
                content = EditorFactory.GetViewModel<object>(Content.GetModelBase().CloneByProto(), UndoRedoManager, null);
                var filterContainer = (IFilterContainer)content;
                Filter oldFilter = filterContainer.FilterId.GetFilter();
                if (oldFilter != null)
                    filterContainer.FilterId = massCloneHelper.CloneFilter(oldFilter, dialogResult).Id;
            }
            else
            {
                content = EditorFactory.GetViewModel<object>(Content.GetModelBase().CloneByProto(), UndoRedoManager, null);
            }

            // Display options are rewritten only when both the display-condition and
            // clone-by-parameters choices are set.
            if (dialogResult.ApplyDisplayConditions && dialogResult.CloneByParameters)
                massCloneHelper.SetDisplayOptions(massClonedItem.GetOrCreateDisplayOptions(), dialogResult);

            return new StatPageItemViewModel(massClonedItem, content, UndoRedoManager, parent);
        }

        #endregion Methods 

        #region For copypaste

        /// <summary>
        /// Places a one-element list containing this item into the shared Buffer.
        /// </summary>
        private void CopyToBuffer()
        {
            ZenreVex.Common.Buffer.SetData(new List<StatPageItemViewModel> { this });
        }

        /// <summary>
        /// Handler for DisplayOptions.Changed. The marker shows whenever the current options differ
        /// from the defaults.
        /// </summary>
        private void UpdateIsMarkerShown()
        {
            IsDisplayOptionsMarkerShown = !DisplayOptions.GetModel().IsDefault();
        }

        #endregion For copypaste
    }
}
