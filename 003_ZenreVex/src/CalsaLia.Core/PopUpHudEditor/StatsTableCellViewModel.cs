/*
 * Holds the editor state of one cell in a stats table grid. That state is the cell's grid position
 * and span, padding, border, background, alignment, display options and content view model.
 * SetModel loads all of it from a StatsTableCell, and GetModel writes it back into a model the
 * caller passes in. The focus, selection and highlight flags raise events and drive the selection
 * border and the display-options marker. Each editing method pushes an action that restores the
 * earlier value onto UndoRedoManager before changing anything. The cell also takes filters,
 * badges, expression stats and other cells by drag and drop.
 */
namespace ZenreVex.PopupHudEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using global::Common;

    using ZenreVex.Common;
    using ZenreVex.Common.UndoRedo.Zenmenia;
    using ZenreVex.Model;

    using HorizontalAlignment = System.Windows.HorizontalAlignment;
    using VerticalAlignment = System.Windows.VerticalAlignment;

    public partial class StatsTableCellViewModel : ViewModelBase<StatsTableCell>
        , IFocusable<StatsTableCellViewModel>
        , IDropReceiver<Filter>
        , IDropReceiver<Badge>
        , IDropReceiver<ExpressionStat>
        , IHasDisplayOptionsViewModel
        , ISelectable<StatsTableCellViewModel>
        , IMultipleDragSource
        , IDropReceiver<StatsTableCellViewModel>
        , IHasIsDisplayOptionsHidden
    {
        /// <summary>
        /// Raised by the IsFocused setter only when focus actually changes to true, after the
        /// property change notification.
        /// </summary>
        public event Action<StatsTableCellViewModel> GotFocus;

        public event Action<StatsTableCellViewModel> LostFocus;

        /// <summary>
        /// Selected and Unselected are raised by the IsSelected setter before its own property
        /// change notification.
        /// </summary>
        public event Action<StatsTableCellViewModel> Unselected;

        public event Action<StatsTableCellViewModel> Selected;

        /// <summary>
        /// Raised by the handlers that the DisplayOptions getter attaches when it first creates the
        /// display options view model.
        /// </summary>
        public event Action<StatsTableCellViewModel> DisplayOptionsChanged;

        public event Action<StatsTableCellViewModel> IsHighLightedChanged;

        /// <summary>
        /// Passed into the content, background and border view models it creates. The undoable
        /// methods call Push on it directly, so it must be assigned before any of them run.
        /// </summary>
        [CompareIgnore]
        public UndoRedoManager UndoRedoManager;

        /// <summary>
        /// Column and Row are the top-left grid slot. Intersects treats the cell as covering Column
        /// through Column + ColumnSpan - 1, and rows in the same way.
        /// </summary>
        public int Column
        {
            get
            {
                return _column;
            }

            set
            {
                _column = value;
                RaisePropertyChanged(nameof(Column));
            }
        }

        public int Row
        {
            get
            {
                return _row;
            }

            set
            {
                _row = value;
                RaisePropertyChanged(nameof(Row));
            }
        }

        /// <summary>
        /// Recomputes MinWidth before notifying, so listeners already see the new minimum. For
        /// example, span 2 with left and right padding 3 gives 25 * 2 + 6 = 56.
        /// </summary>
        public int ColumnSpan
        {
            get
            {
                return _columnSpan;
            }

            set
            {
                _columnSpan = value;
                UpdateMinContentWidth();
                RaisePropertyChanged(nameof(ColumnSpan));
            }
        }

        /// <summary>
        /// Recomputes MinHeight from the span and the top and bottom padding. For example, span 2
        /// with no padding gives 19 * 2 = 38.
        /// </summary>
        public int RowSpan
        {
            get
            {
                return _rowSpan;
            }

            set
            {
                _rowSpan = value;
                UpdateMinContentHeight();
                RaisePropertyChanged(nameof(RowSpan));
            }
        }

        /// <summary>
        /// Acts only on a real change. Gaining focus raises GotFocus, draws a 1-unit selection
        /// border and shows the marker only when the display options differ from their defaults.
        /// Losing focus also clears HasKeyboardFocus and hides both the marker and the border.
        /// </summary>
        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }
            set
            {
                if (_isFocused != value)
                {
                    _isFocused = value;
                    RaisePropertyChanged(nameof(IsFocused));

                    if (value)
                    {
                        GotFocus?.Invoke(this);

                        SelectionBorderThickness = new Thickness(1);
                        // Reading DisplayOptions creates its view model and attaches its handlers
                        // if that has not happened yet.
                        if (!DisplayOptions.GetModel().IsDefault())
                        {
                            IsDisplayOptionsMarkerShown = true;
                        }
                    }
                    else
                    {
                        HasKeyboardFocus = false;
                        LostFocus?.Invoke(this);

                        IsDisplayOptionsMarkerShown = false;
                        SelectionBorderThickness = new Thickness(0);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on a real change. The marker is hidden only when the cell is neither selected
        /// nor focused, and the property change is raised last, after the events and the editor
        /// notification.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;

                    if (value)
                    {
                        Selected?.Invoke(this);
                        // FindParent can return null, for example for a cell that is not attached
                        // under an editor, so the notification is skipped then.
                        this.FindParent<EditorViewModel>()?.OnItemInWorkingAreaSelected(this);
                    }
                    else
                    {
                        Unselected?.Invoke(this);
                    }

                    if (!IsSelected && !IsFocused)
                    {
                        IsDisplayOptionsMarkerShown = false;
                    }

                    RaisePropertyChanged(nameof(IsSelected));
                }
            }
        }

        public bool HasKeyboardFocus
        {
            get
            {
                return _hasKeyboardFocus;
            }
            set
            {
                if (_hasKeyboardFocus != value)
                {
                    _hasKeyboardFocus = value;
                    RaisePropertyChanged(nameof(HasKeyboardFocus));
                }
            }
        }

        /// <summary>
        /// Has no effect if the cell is already selected, because the setter ignores unchanged
        /// values.
        /// </summary>
        public void Select()
        {
            IsSelected = true;
        }

        /// <summary>
        /// Null is accepted here and IsEmpty counts it as empty. A non-null value is reparented to
        /// this cell.
        /// </summary>
        public ViewModelBase Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
 
                if (value != null)
                {
                    value.Parent = this;
                }

                RaisePropertyChanged(nameof(Content));
            }
        }

        /// <summary>
        /// Normally derived by the UpdateMinContent methods from the span and the padding, though
        /// it can also be set directly.
        /// </summary>
        public double MinWidth
        {
            get
            {
                return _minWidth;
            }
            set
            {
                _minWidth = value;
                RaisePropertyChanged(nameof(MinWidth));
            }
        }

        public double MinHeight
        {
            get
            {
                return _minHeight;
            }
            set
            {
                _minHeight = value;
                RaisePropertyChanged(nameof(MinHeight));
            }
        }

        /// <summary>
        /// The sizing methods, the drag-over handlers and one display options handler read this
        /// without a null check, so it must be set before they run.
        /// </summary>
        public StatsTableViewModel ParentTable
        {
            get
            {
                return _parentTable;
            }
            set
            {
                _parentTable = value;
                RaisePropertyChanged(nameof(ParentTable));
            }
        }

        /// <summary>
        /// Padding affects both minimums, so both are recomputed.
        /// </summary>
        public Thickness Padding
        {
            get
            {
                return _padding;
            }
            set
            {
                _padding = value;

                UpdateMinContentSize();

                RaisePropertyChanged(nameof(Padding));
            }
        }

        /// <summary>
        /// Set to 1 when the cell gains focus and to 0 when it loses it.
        /// </summary>
        public Thickness SelectionBorderThickness
        {
            get
            {
                return _selectionBorderThickness;
            }
            set
            {
                _selectionBorderThickness = value;
                RaisePropertyChanged(nameof(SelectionBorderThickness));
            }
        }

        /// <summary>
        /// Created on first read from the model's alignment. Until then, GetModel keeps the model's
        /// alignment and GetStyle reads it.
        /// </summary>
        public AlignmentDialogViewModel AlignmentDialog
        {
            get
            {
                if (_alignmentDialog == null)
                {
                    _alignmentDialog = new AlignmentDialogViewModel(Model.VerticalAlignment, Model.HorizontalAlignment);
                    // The preview event fires before the change, so the undo entry captures the
                    // dialog's old alignment. AlignmentChanged then applies the new one to the
                    // content through SetAlignment.
                    _alignmentDialog.PreviewAlignmentChanged += (a, b) => SetAlignmentUndoable();
                    _alignmentDialog.AlignmentChanged += (a, b) => SetAlignment(b.HorizontalAlignment, b.VerticalAlignment);
                }
                return _alignmentDialog;
            }
            set
            {
                _alignmentDialog = value;
                RaisePropertyChanged(nameof(AlignmentDialog));
            }
        }

        /// <summary>
        /// Created on first read, wrapping the model's display options or a fresh default instance.
        /// Both Changed handlers run on every Changed event in subscription order, so the marker
        /// value set by the later handler is the one that stays.
        /// </summary>
        public DisplayOptionsViewModel DisplayOptions
        {
            get
            {
                if (_displayOptionsViewModel == null)
                {
                    _displayOptionsViewModel = new DisplayOptionsViewModel(Model.DisplayOptions ?? new DisplayOptions());
                    _displayOptionsViewModel.Changed += () =>
                    {
                        // Changes made while the view model is loading a model are ignored by this
                        // handler but not by the later Changed handler.
                        if (DisplayOptions.IsSettingModel) return;

                        DisplayOptionsChanged?.Invoke(this);
                        IsDisplayOptionsMarkerShown = !DisplayOptions.GetModel().IsDefault() && IsFocused;
                    };
                    _displayOptionsViewModel.ModelUpdated += () =>
                    {
                        DisplayOptionsChanged?.Invoke(this);
                        IsDisplayOptionsMarkerShown = !DisplayOptions.GetModel().IsDefault() && IsFocused;
                    };
                    _displayOptionsViewModel.Changed += () =>
                    {
                        DisplayOptionsChanged?.Invoke(this);
                        // Because && binds tighter than ||, ParentTable is only read when the cell
                        // is unfocused but selected. A lone selected cell then shows the marker
                        // just as a focused one does.
                        IsDisplayOptionsMarkerShown = !DisplayOptions.GetModel().IsDefault() && (IsFocused || IsSelected && ParentTable.SelectedCells.Count == 1 );
                    };
                }
                return _displayOptionsViewModel;
            }
            set
            {
                _displayOptionsViewModel = value;

                RaisePropertyChanged(nameof(DisplayOptions));
            }
        }

        /// <summary>
        /// Copied from the model in SetModel and from a dropped cell in Receive.
        /// </summary>
        public bool IsDisplayOptionsHidden
        {
            get
            {
                return _isDisplayOptionsHidden;
            }
            set
            {
                _isDisplayOptionsHidden = value;
                RaisePropertyChanged(nameof(IsDisplayOptionsHidden));
            }
        }

        /// <summary>
        /// Recomputed by the focus and selection setters and by the display options handlers.
        /// </summary>
        public bool IsDisplayOptionsMarkerShown
        {
            get
            {
                return _isDisplayOptionsMarkerShown;
            }
            set
            {
                _isDisplayOptionsMarkerShown = value;
                RaisePropertyChanged(nameof(IsDisplayOptionsMarkerShown));
            }
        }

        /// <summary>
        /// SetActualSizeToDefault sets this and ActualHeight to the table's measured size, never
        /// below the minimums.
        /// </summary>
        [UndoRedoTestIgnore]
        public double ActualWidth
        {
            get
            {
                return _actualWidth;
            }
            set
            {
                _actualWidth = value;
                RaisePropertyChanged(nameof(ActualWidth));
            }
        }

        [UndoRedoTestIgnore]
        public double ActualHeight
        {
            get
            {
                return _actualHeight;
            }
            set
            {
                _actualHeight = value;
                RaisePropertyChanged(nameof(ActualHeight));
            }
        }

        /// <summary>
        /// Only a real change raises IsHighLightedChanged. Drag-over sets the flag and Receive
        /// clears it.
        /// </summary>
        public bool IsHighLighted
        {
            get
            {
                return _isHighLighted;
            }
            set
            {
                if (_isHighLighted != value)
                {
                    _isHighLighted = value;
                    RaisePropertyChanged(nameof(IsHighLighted));
                    IsHighLightedChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Built in SetBackground. It is written out by GetModel and copied into styles by
        /// GetStyle.
        /// </summary>
        public TemplatableViewModel<CellBackground, CellBackgroundViewModel> Background
        {
            get
            {
                return _background;
            }
            set
            {
                _background = value;
                RaisePropertyChanged(nameof(Background));
            }
        }

        public TemplatableViewModel<BorderOptions, BorderOptionsViewModel> Border
        {
            get
            {
                return _border;
            }
            set
            {
                _border = value;
                RaisePropertyChanged(nameof(Border));
            }
        }

        /// <summary>
        /// UpdateBorder rescales this while keeping which sides are drawn.
        /// </summary>
        public Thickness BorderThickness
        {
            get
            {
                return _borderThickness;
            }
            set
            {
                _borderThickness = value;
                RaisePropertyChanged(nameof(BorderThickness));
            }
        }

        /// <summary>
        /// Width of one spanned column before padding. MinContentHeight plays the same role for one
        /// spanned row.
        /// </summary>
        public const double MinContentWidth = 25;

        public const double MinContentHeight = 19;

        public bool IsHightlightedUntilMouseLeave;

        private int _column;

        private int _row;

        private int _rowSpan;

        private int _columnSpan;

        private bool _isFocused;

        private bool _isSelected;

        private bool _hasKeyboardFocus;

        private ViewModelBase _content;

        private double _minWidth;

        private double _minHeight;

        private StatsTableViewModel _parentTable;

        private Thickness _padding;

        private Thickness _selectionBorderThickness;

        private AlignmentDialogViewModel _alignmentDialog;

        private DisplayOptionsViewModel _displayOptionsViewModel;

        private bool _isDisplayOptionsHidden;

        private bool _isDisplayOptionsMarkerShown;

        private double _actualWidth;

        private double _actualHeight;

        private bool _isHighLighted;

        private TemplatableViewModel<CellBackground, CellBackgroundViewModel> _background;

        private TemplatableViewModel<BorderOptions, BorderOptionsViewModel> _border;

        private Thickness _borderThickness;

        /// <summary>
        /// Spans are set before Padding, so their recomputed minimums use the old padding at first.
        /// Setting Padding afterwards recomputes both minimums from the model's padding.
        /// UndoRedoManager must already be set, because it is handed to the background, border and
        /// content view models.
        /// </summary>
        public override void SetModel(StatsTableCell model)
        {
            Column = model.Column;
            Row = model.Row;
            ColumnSpan = model.ColumnSpan;
            RowSpan = model.RowSpan;

            SetBackground(model);
            SetBorder(model);

            Padding = model.Padding.ToThickness();
            SetContent(model);
            IsDisplayOptionsHidden = model.IsDisplayOptionsHidden;
        }

        /// <summary>
        /// A missing content is replaced by an empty text content, so Content is not null after
        /// SetModel. This overload pushes no undo entry.
        /// </summary>
        private void SetContent(StatsTableCell model)
        {
            Content = EditorFactory.GetViewModel<ProtoObject>(model.Content ?? new TextCellContent(), UndoRedoManager, this);
        }

        /// <summary>
        /// Uses the model's background only when it exists and IsValid returns true. If building
        /// the view model throws InvalidOperationException, it falls back to the default
        /// background. BorderThickness is loaded here as well.
        /// </summary>
        private void SetBackground(StatsTableCell model)
        {
            try
            {
                // The ?? operator binds tighter than ?:, so a null background counts as invalid
                // and the default is used.
                Background = new TemplatableViewModel<CellBackground, CellBackgroundViewModel>(
                        model.Background?.IsValid() ?? false ? model.Background : new Templatable<CellBackground>(CellBackground.Default),
                        x => new CellBackgroundViewModel(x),
                        UndoRedoManager);
            }
            catch (InvalidOperationException)
            {
                Background = new TemplatableViewModel<CellBackground, CellBackgroundViewModel>(
                        new Templatable<CellBackground>(CellBackground.Default),
                        x => new CellBackgroundViewModel(x),
                        UndoRedoManager);
            }

            BorderThickness = model.BorderThickness.ToThickness();
        }

        /// <summary>
        /// Same fallback pattern as SetBackground, using a new BorderOptions instance as the
        /// default.
        /// </summary>
        private void SetBorder(StatsTableCell model)
        {
            try
            {
                Border = new TemplatableViewModel<BorderOptions, BorderOptionsViewModel>(
                    model.Border != null && model.Border.IsValid() ? model.Border : new Templatable<BorderOptions>(new BorderOptions()),
                    x => new BorderOptionsViewModel(x),
                    UndoRedoManager);
            }
            catch (InvalidOperationException)
            {
                Border = new TemplatableViewModel<BorderOptions, BorderOptionsViewModel>(
                    new Templatable<BorderOptions>(new BorderOptions()),
                    x => new BorderOptionsViewModel(x),
                    UndoRedoManager);
            }
        }

        /// <summary>
        /// Fills the passed model and returns it, so callers pass a clone when the live Model must
        /// stay untouched. Alignment is written only when the dialog exists, otherwise the model
        /// keeps its own values.
        /// </summary>
        public override StatsTableCell GetModel(StatsTableCell model)
        {
            {
                model.Column = Column;
                model.Row = Row;
            }

            model.RowSpan = RowSpan;
            model.ColumnSpan = ColumnSpan;
            model.Background = Background.GetModelOrNull();
            model.Border = Border.GetModelOrNull();
            model.BorderThickness = BorderThickness.ToSerializableThickness();
            model.Padding = Padding.ToSerializableThickness();
            model.Content = (Content.GetModelBase() as ProtoObject);
            if (_alignmentDialog != null)
            {
                model.VerticalAlignment = _alignmentDialog.VerticalAlignment;
                model.HorizontalAlignment = _alignmentDialog.HorizontalAlignment;
            }

            // If the display options view model was never created, the model's existing display
            // options are kept.
            model.DisplayOptions = _displayOptionsViewModel?.GetModel() ?? Model.DisplayOptions;

            // When the opportunities range is not zero-to-infinity and the filter id was not set
            // by hand, the id follows the content's filter. For example, content with FilterId 7
            // gives OpportuniesFilterId 7.
            if (model.DisplayOptions != null && 
                !model.DisplayOptions.Opportunities.IsZeroToInf && 
                !model.DisplayOptions.IsOpportunityFilterIdSetManually && 
                model.Content is IFilterContainer)
            {
                model.DisplayOptions.OpportuniesFilterId = ((IFilterContainer)model.Content).FilterId;
            }

            // Parsed as (options present and default) or (content is default), so default content
            // clears even non-default display options.
            if (model.DisplayOptions != null && model.DisplayOptions.IsDefault() || model.Content is IHasIsDefault && ((IHasIsDefault)model.Content).IsDefault())
            {
                model.DisplayOptions = null;
            }
            return model;
        }

        /// <summary>
        /// For example, ColumnSpan 2, RowSpan 1 and padding 4 on every side give MinWidth 25 * 2 +
        /// 8 = 58 and MinHeight 19 + 8 = 27.
        /// </summary>
        private void UpdateMinContentSize()
        {
            MinWidth = MinContentWidth * ColumnSpan + _padding.Left + _padding.Right;
            MinHeight = MinContentHeight * RowSpan + _padding.Top + _padding.Bottom;
        }

        private void UpdateMinContentHeight()
        {
            MinHeight = MinContentHeight * RowSpan + _padding.Top + _padding.Bottom;
        }

        private void UpdateMinContentWidth()
        {
            MinWidth = MinContentWidth * ColumnSpan + _padding.Left + _padding.Right;
        }

        /// <summary>
        /// Runs from the dialog's preview event, so the values captured are the ones in place
        /// before the change. Undo calls Align with them.
        /// </summary>
        private void SetAlignmentUndoable()
        {
            var verticalAlignBuf = AlignmentDialog.VerticalAlignment;
            var horizontalAlignBuf = AlignmentDialog.HorizontalAlignment;
            UndoRedoManager.Push(x => x.AlignmentDialog.Align(verticalAlignBuf, horizontalAlignBuf), this);
        }

        /// <summary>
        /// A single-slot query uses an inclusive range test. For example, a cell at column 2 with
        /// span 3 covers columns 2 to 4, so column 4 matches and column 5 does not. Larger areas
        /// are compared as rectangles.
        /// </summary>
        public bool Intersects(int column, int row, int columnSpan = 1, int rowSpan = 1)
        {
            if (columnSpan == 1 && rowSpan == 1)
            {
                return Column <= column && column <= Column + ColumnSpan - 1 && Row <= row && row <= Row + RowSpan - 1;
            }
            else
            {
                return new Rect(column, row, columnSpan, rowSpan).OverlayedBy(new Rect(Column, Row, ColumnSpan, RowSpan));
            }
        }

        /// <summary>
        /// Undo applies the negated delta. No bound is applied here, so the span becomes ColumnSpan
        /// + delta exactly as given.
        /// </summary>
        public void IncrementColumnSpan(int delta)
        {
            UndoRedoManager.Push(x => x.IncrementColumnSpan(-delta), this);
            ColumnSpan += delta;
        }

        public void IncrementRowSpan(int delta)
        {
            UndoRedoManager.Push(x => x.IncrementRowSpan(-delta), this);
            RowSpan += delta;
        }

        /// <summary>
        /// Only the top-left slot is tested against the inclusive bounds and spans are ignored. For
        /// example, a cell at (3,1) with span 4 is inside bounds 0..3 by 0..1.
        /// </summary>
        public bool IsInRectangle(int minColumn, int minRow, int maxColumn, int maxRow)
        {
            return minColumn <= Column && Column <= maxColumn && minRow <= Row && Row <= maxRow;
        }

        /// <summary>
        /// The old span is captured before the change so that undo restores it, not the new one.
        /// </summary>
        public void SetColumnSpan(int columnSpan)
        {
            var buf = _columnSpan;
            UndoRedoManager.Push(x => x.SetColumnSpan(buf), this);
            ColumnSpan = columnSpan;
        }

        public void SetRownSpan(int rowSpan)
        {
            var buf = _rowSpan;
            UndoRedoManager.Push(x => x.SetRownSpan(buf), this);
            RowSpan = rowSpan;
        }

        /// <summary>
        /// Only missing content or text content whose text is blank counts as empty. Any other
        /// content type counts as filled.
        /// </summary>
        public bool IsEmpty()
        {
            return Content == null
                || Content is TextCellContentViewModel && string.IsNullOrWhiteSpace((Content as TextCellContentViewModel).Text);
        }

        /// <summary>
        /// Font options and background are cloned so the returned style shares no objects with this
        /// cell. Alignment comes from the dialog if it exists, otherwise from the model.
        /// </summary>
        public CellStyle GetStyle()
        {
            var outputBuf = new CellStyle();
            if (Content is IHasTemplatableFontOptionsViewModel)
            {
                outputBuf.FontOptions = ((Content as IHasTemplatableFontOptionsViewModel).FontOptions.GetModel()).CloneByProto();
            }
            outputBuf.VerticalAlignment = _alignmentDialog?.VerticalAlignment ?? Model.VerticalAlignment;
            outputBuf.HorizontalAlignment = _alignmentDialog?.HorizontalAlignment ?? Model.HorizontalAlignment;
            outputBuf.Background = Background.GetModel().CloneByProto();

            return outputBuf;
        }

        /// <summary>
        /// Checks IHasFontOptionsViewModel, while GetStyle and ApplyStyle read fonts through
        /// IHasTemplatableFontOptionsViewModel.
        /// </summary>
        public bool HasStyle()
        {
            return Content is IHasFontOptionsViewModel || Content is IHasAlignment;
        }
        /// <summary>
        /// The current style is captured before anything changes, so undo reapplies it as a whole.
        /// Fonts are applied only when the style has them and the content supports them. Reading
        /// AlignmentDialog creates the dialog if needed.
        /// </summary>
        public void ApplyStyle(CellStyle style)
        {
            var buf = this.GetStyle();
            UndoRedoManager.Push(x => x.ApplyStyle(buf), this);

            if (style.FontOptions != null && Content is IHasTemplatableFontOptionsViewModel)
            {
                Content.Cast<IHasTemplatableFontOptionsViewModel>().FontOptions.SetModel(style.FontOptions);
            }
            AlignmentDialog.Align(style.VerticalAlignment, style.HorizontalAlignment);
            Background.SetModel(style.Background);
        }

        public void SetTextContent(string text)
        {
            SetContent(new TextCellContentViewModel(new TextCellContent(text), UndoRedoManager, this, true));
        }

        /// <summary>
        /// content must be non-null, because its Parent is set after assignment. The previous
        /// content, possibly null, is what undo restores.
        /// </summary>
        public void SetContent(ViewModelBase content)
        {
            var contentBuf = Content;
            UndoRedoManager.Push(x => x.SetContent(contentBuf), this);
            Content = content;
            content.Parent = this;
        }

        /// <summary>
        /// Content without alignment support is left alone and no undo entry is pushed. The
        /// content's old alignment is captured for undo.
        /// </summary>
        public void SetAlignment(System.Windows.HorizontalAlignment horizontal, VerticalAlignment vertical)
        {
            if (Content is IHasAlignment)
            {
                var output = Content.Cast<IHasAlignment>();

                var horizontalBuf = output.HorizontalAlignment;
                var verticalBuf = output.VerticalAlignment;
                UndoRedoManager.Push(x => x.SetAlignment(horizontalBuf, verticalBuf), this, "Cell.SetAlignment");

                output.HorizontalAlignment = horizontal;
                output.VerticalAlignment = vertical;
            }
        }

        /// <summary>
        /// For example, MinWidth 56 and table columns measuring 80 give ActualWidth 80. Columns
        /// measuring 40 give 56.
        /// </summary>
        public void SetActualSizeToDefault()
        {
            ActualWidth = Math.Max(MinWidth, ParentTable.GetColumnsActualWidth(Column, ColumnSpan));
            ActualHeight = Math.Max(MinHeight, ParentTable.GetRowsActualHeight(Row, RowSpan));
        }

        /// <summary>
        /// The result is in cell-local coordinates: its origin is the table's corner, found by
        /// negating the cell offset, and its size is the cell's first column and first row. For
        /// example, a cell at (100,40) with first column 60 and row 20 gives (-100,-40,60,20).
        /// </summary>
        public Rect GetMinResizingContainerBounds()
        {
            var cellBounds = ParentTable.GetCellBounds(this);
            return new Rect(-cellBounds.X,
                -cellBounds.Y,
                ParentTable.GetColumnActualWidth(Column),
                ParentTable.GetRowActualHeight(Row));
        }

        /// <summary>
        /// The origin lies inside the cell, after all spanned columns and rows except the last. The
        /// size reaches from the cell's origin to the table's far edge. For example, a 150-wide
        /// cell whose last column is 50 starts at x = 100.
        /// </summary>
        public Rect GetMaxResizingContainerBounds()
        {
            var cellBounds = ParentTable.GetCellBounds(this);
            return new Rect(cellBounds.Width - ParentTable.GetColumnActualWidth(Column + ColumnSpan - 1),
                cellBounds.Height - ParentTable.GetRowActualHeight(Row + RowSpan - 1),
                ParentTable.ActualWidth - cellBounds.X,
                ParentTable.ActualHeight - cellBounds.Y);
        }

        public void SetPadding(Thickness padding)
        {
            var paddingBuf = Padding;
            UndoRedoManager.Push(x => x.SetPadding(paddingBuf), this, "SetCellPadding");
            Padding = padding;
        }

        public override string ToString()
        {
            return $"{Column},{Row} : {Content?.ToString() ?? "null"}";
        }

        /// <summary>
        /// Empty cells return null here, and the drag source offers no data for them.
        /// </summary>
        public object GetDragData()
        {
            if (IsEmpty()) return null;
            return this;
        }

        /// <summary>
        /// The transaction groups the thickness entry and the border entries into one undo step.
        /// </summary>
        public void SetBorder(Thickness borderThicknes, BorderOptions customBorderOptions, Template<BorderOptions> template)
        {
            using (new UndoTransaction(UndoRedoManager))
            {
                SetBorderThickness(borderThicknes);
                Border.SetValuesUndoable(customBorderOptions, template);
            }
        }

        public void SetBorderThickness(Thickness borderThickness)
        {
            var borderThicknessBuf = BorderThickness;
            UndoRedoManager.Push(x => x.SetBorderThickness(borderThicknessBuf), this);
            BorderThickness = borderThickness;
        }

        /// <summary>
        /// Not undoable. Rebuilds the thickness from which sides currently have a positive width,
        /// scaled by the new options' EdgeValue.
        /// </summary>
        public void UpdateBorder(BorderOptions borderOptions)
        {
            BorderThickness = ThicknessHelper.Create(
                BorderThickness.Left > 0,
                BorderThickness.Top > 0,
                BorderThickness.Right > 0,
                BorderThickness.Bottom > 0).Multiply(borderOptions.EdgeValue);
        }

        public bool ContainsMultiEntity()
        {
            return Content is IMultiEntityContainer;
        }

        /// <summary>
        /// Returns 0 when the content holds no filter, and the drag handlers treat 0 as no filter.
        /// </summary>
        public int GetFilterId()
        {
            if (Content is IMultiEntityContainer<Filter>)
            {
                return Content.Cast<IMultiEntityContainer<Filter>>().EntityId;
            }
            return 0;
        }

        /// <summary>
        /// GetModel fills a clone of Model, then the result is cloned again, so the pushed snapshot
        /// shares no objects with live state.
        /// </summary>
        private void SetModelUndoable(StatsTableCell model)
        {
            var modelBuf = GetModel(Model.CloneByProto()).CloneByProto();
            UndoRedoManager.Push(x => x.SetModelUndoable(modelBuf), this, "StatsTableCell.SetModelUndoable");
            SetModel(model);
        }

        public bool IsWide()
        {
            return ColumnSpan > 1 || RowSpan > 1;
        }

        /// <summary>
        /// The list may hold this cell, its content's filter entity, both or neither.
        /// </summary>
        public List<object> GetDragDatas()
        {
            var output = new List<object>();
            if (!IsEmpty())
            {
                output.Add(this);
            }

            int filterId = GetFilterId();
            if (filterId != 0)
            {
                output.Add(MultyEntityExtensions.GetEntity<Filter>(filterId));
            }

            return output;
        }

        /// <summary>
        /// Rejects a null filter, a filter with id 0 and the filter the cell already shows.
        /// </summary>
        public bool OnDragOver(Filter filter)
        {
            if (filter == null) return false;
            if (filter.Id == 0) return false;
            if (filter.Id == GetFilterId())
            {
                return false;
            }

            return OnMultiEntityDragOver(filter);
        }

        /// <summary>
        /// Rejects the badge the cell already shows. Anything else goes to the shared highlight
        /// handler.
        /// </summary>
        public bool OnDragOver(Badge badge)
        {
            if (Content is BadgeCellContentViewModel && (Content as BadgeCellContentViewModel).EntityId == badge?.Id)
            {
                return false;
            }
            return OnMultiEntityDragOver(badge);
        }

        public bool OnDragOver(ExpressionStat expressionStat)
        {
            if (Content is ExpressionStatCellContentViewModel && (Content as ExpressionStatCellContentViewModel).EntityId == expressionStat?.Id)
            {
                return false;
            }
            return OnMultiEntityDragOver(expressionStat);
        }

        /// <summary>
        /// Highlights this cell even when the drop will be refused, clearing other highlights only
        /// on the first entry. A drop is accepted only from a different cell with exactly the same
        /// spans.
        /// </summary>
        public bool OnDragOver(StatsTableCellViewModel cell)
        {
            if (IsHighLighted==false)
            {
                ParentTable.UnhighlightAllCells();
            }
            IsHighLighted = true;
            return cell != this && cell.ColumnSpan == ColumnSpan && cell.RowSpan == RowSpan;
        }

        /// <summary>
        /// Accepts any entity, after first clearing the other highlights if this cell is not yet
        /// highlighted.
        /// </summary>
        public bool OnMultiEntityDragOver(MultiEntity entity)
        {
            if (IsHighLighted==false)
            {
                ParentTable.UnhighlightAllCells();
            }

            IsHighLighted = true;
            return true;
        }

        /// <summary>
        /// Each Receive overload clears the highlight and swaps in the new content through the
        /// undoable SetContent.
        /// </summary>
        public void Receive(Badge badge)
        {
            IsHighLighted = false;
            SetContent(new BadgeCellContentViewModel(new BadgeCellContent(badge), true, this));
        }

        public void Receive(ExpressionStat expressionStat)
        {
            IsHighLighted = false;
            SetContent(new ExpressionStatCellContentViewModel(new StatCellContent<ExpressionStat>(expressionStat.Id), UndoRedoManager, this));
        }

        public void Receive(Filter filter)
        {
            IsHighLighted = false;
            SetContent(new FilterCellContentViewModel(new StatCellContent<Filter>(filter.Id), UndoRedoManager, this));
        }

        /// <summary>
        /// Repeats the drag-over guard, then copies the dropped cell's background, content, marker
        /// visibility and alignment onto this cell. This cell's own position, spans, padding,
        /// border and display options stay as they were.
        /// </summary>
        public void Receive(StatsTableCellViewModel cell)
        {
            if (cell == this || cell.ColumnSpan != ColumnSpan || cell.RowSpan != RowSpan)
            {
                return;
            }
            IsHighLighted = false;

            // The snapshot is moved to this cell's slot so that the content built from it belongs
            // here.
            var modelBuf = cell.GetModel(cell.Model.CloneByProto()).CloneByProto();
            modelBuf.Column = Column;
            modelBuf.Row = Row;
            var undoModelBuf = GetModel(Model.CloneByProto()).CloneByProto();
            // The full snapshot of this cell and the entry pushed by SetAlignment form one undo
            // step.
            using (var transaction = new UndoTransaction(UndoRedoManager))
            {
                UndoRedoManager.Push(x => x.SetModelUndoable(undoModelBuf), this, "StatsTableCell.SetModelUndoableReceiveCell");

                if (modelBuf.Background != null)
                {
                    Background.SetModel(modelBuf.Background);
                    Background.Model = modelBuf.Background;
                }
                // Resolves to the model overload, which pushes no entry of its own and is undone
                // through the snapshot above.
                SetContent(modelBuf);

                IsDisplayOptionsHidden  = modelBuf.IsDisplayOptionsHidden;

                SetAlignment(modelBuf.HorizontalAlignment, modelBuf.VerticalAlignment);
            }
        }
    }
}
