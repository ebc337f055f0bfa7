/*
 * View model for a text cell's content in a popup HUD editor. SetModel copies text, font options,
 * alignment and popup assignment from a TextCellContent into bindable properties, and GetModel
 * writes them back into a given or new model. Text edits made outside SetModel push an undo
 * operation that restores the previous text. Color ranges and the color filter are built lazily
 * from the base Model the first time they are read, so that Model must be available by then.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class TextCellContentViewModel : ViewModelBase<TextCellContent>, IHasTemplatableFontOptionsViewModel, IHasAlignment
    {
        private readonly UndoRedoManager undoRedoManager;

        /// <summary>
        /// True only while SetModel runs; the Text setter checks it so that loading values is not
        /// recorded as an undo step.
        /// </summary>
        private bool isSettingModel;

        private string text;

        private TemplatableViewModel<FontOptions, FontOptionsViewModel> fontOptions;

        private ListViewModel<ColorRange, ColorRangeViewModel> colorRanges;

        private SelectableMultiEntityViewModel<Filter> filterToGetColors;

        private VerticalAlignment verticalAlignment = VerticalAlignment.Center;

        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Center;

        private bool isPopupAssigned;
        private AssignedPopupDialogViewModel assignedPopupDialog;

        private string editableCharBuf;
        private bool isInEditMode;

        public override void SetModel(TextCellContent model)
        {
            isSettingModel = true;

            Text = model?.Text;

            try
            {
                // A null model, missing template options or options failing IsValid all fall back
                // to default font options; for a null model the chain yields null, which ?? turns
                // into false.
                FontOptions = new TemplatableViewModel<FontOptions, FontOptionsViewModel>(
                    model?.TemplatableFontOptions?.IsValid() ?? false
                        ? model.TemplatableFontOptions
                        : new Templatable<FontOptions>(ZenreVex.Common.FontOptions.Default),
                    x => new FontOptionsViewModel(x), undoRedoManager);
            }
            catch (InvalidOperationException e)
            {
                // An InvalidOperationException while building the font view model falls back to
                // the same default options instead of failing the whole load.
                FontOptions = new TemplatableViewModel<FontOptions, FontOptionsViewModel>(
                    new Templatable<FontOptions>(ZenreVex.Common.FontOptions.Default),
                    x => new FontOptionsViewModel(x), undoRedoManager);
            }

            // With a null model the fields keep their Center defaults and no popup dialog is
            // created.
            if (model != null)
            {
                HorizontalAlignment = model.HorizontalAlignment;
                VerticalAlignment = model.VerticalAlignment;
                IsPopupAssigned = model.IsPopupAssigned;
            }

            isSettingModel = false;
        }

        public override TextCellContent GetModel(TextCellContent model)
        {
            // Passing null makes GetModel create and fill a fresh TextCellContent.
            if (model == null)
                model = new TextCellContent();

            model.Text = Text;
            model.ColorRanges = ColorRanges?.GetModel();
            // An empty color range list is stored as null, so the model has a single form for "no
            // ranges".
            if (model.ColorRanges != null && model.ColorRanges.Count == 0)
                model.ColorRanges = null;
            // Falls back to id 0 when no filter view model or selected entity exists.
            model.ColorRangesDependancyId = FilterToGetColors?.GetModel()?.Id ?? 0;
            model.VerticalAlignment = VerticalAlignment;
            model.HorizontalAlignment = HorizontalAlignment;
            // The popup counts as assigned only when the flag is set and the dialog holds a
            // nonzero id; with the flag on and id 0, false is saved and AssignedPopupId is left
            // untouched.
            model.IsPopupAssigned = IsPopupAssigned && (AssignedPopupDialog?.AssigenPopupId ?? 0) != 0;

            if (model.IsPopupAssigned)
            {
                model.AssignedPopupId = AssignedPopupDialog?.AssigenPopupId ?? 0;
            }

            model.TemplatableFontOptions = FontOptions.GetModelOrNull();
            return model;
        }

        public string Text
        {
            get => text;
            set
            {
                // An undo entry is skipped during SetModel, for an unchanged value, or without a
                // manager. The old value is copied into textBuf so undo restores it rather than
                // whatever text holds later.
                if (!isSettingModel && text != value && undoRedoManager != null)
                {
                    var textBuf = text;
                    undoRedoManager.Push(new UndoRedoOperation<TextCellContentViewModel>(x => x.Text = textBuf), this, "");
                }

                text = value;
                RaisePropertyChanged(nameof(Text));
            }
        }

        public TemplatableViewModel<FontOptions, FontOptionsViewModel> FontOptions
        {
            get => fontOptions;
            set
            {
                fontOptions = value;
                RaisePropertyChanged(nameof(FontOptions));
            }
        }

        public ListViewModel<ColorRange, ColorRangeViewModel> ColorRanges
        {
            get {
                // Created on first read from the base Model's ranges, or from an empty list when
                // it has none.
                if (colorRanges == null)
                {
                    colorRanges = new ListViewModel<ColorRange, ColorRangeViewModel>(
                        Model.ColorRanges ?? new List<ColorRange>());
                }
                return colorRanges;
            }
            set
            {
                colorRanges = value;
                RaisePropertyChanged(nameof(ColorRanges));
            }
        }

        public SelectableMultiEntityViewModel<Filter> FilterToGetColors
        {
            get
            {
                // Created on first read from the entity looked up by the base Model's
                // ColorRangesDependancyId.
                if (filterToGetColors == null)
                    filterToGetColors =
                     new SelectableMultiEntityViewModel<Filter>(Model.ColorRangesDependancyId.GetEntity<Filter>(),
                            true);
                return filterToGetColors;
            }
            set
            {
                filterToGetColors = value;
                RaisePropertyChanged(nameof(FilterToGetColors));
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get => verticalAlignment;
            set
            {
                verticalAlignment = value;
                RaisePropertyChanged(nameof(VerticalAlignment));
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get => horizontalAlignment;
            set
            {
                horizontalAlignment = value;
                RaisePropertyChanged(nameof(HorizontalAlignment));
            }
        }

        public bool IsPopupAssigned
        {
            get => isPopupAssigned;
            set
            {
                isPopupAssigned = value;

                // Turning the flag on creates the dialog once from the base Model's
                // AssignedPopupId; turning it off keeps the dialog, so its selection survives
                // toggling.
                if (value) if (AssignedPopupDialog == null) AssignedPopupDialog = new AssignedPopupDialogViewModel(Model.AssignedPopupId);

                RaisePropertyChanged(nameof(IsPopupAssigned));
            }
        }
        
        public AssignedPopupDialogViewModel AssignedPopupDialog
        {
            get => assignedPopupDialog;
            set
            {
                assignedPopupDialog = value;
                RaisePropertyChanged(nameof(AssignedPopupDialog));
            }
        }

        /// <summary>
        /// Unlike the other properties, this buffer raises no change notification.
        /// </summary>
        public string EditableCharBuf { get => editableCharBuf; set => editableCharBuf = value; }
        /// <summary>
        /// Notifies only when the value actually changes.
        /// </summary>
        public bool IsInEditMode { get => isInEditMode; set { if (value != isInEditMode) { isInEditMode = value; RaisePropertyChanged(nameof(IsInEditMode)); } } }

        public override string ToString()
        {
            // Returns the literal text "null" when Text is unset.
            return Text ?? "null";
        }
    }
}
