/*
 * View model for a hands-counter cell that shows one filter, copying font options, alignments and
 * the filter id between the model and bindable properties. SetModel loads these values from the
 * model, and GetModel writes them back onto a model it is given. FilterId and EntityId are one
 * value, so the clone, edit and filter-container members all act on the same id. Lookup, cloning
 * and the editor are delegated to MultiEntityCellContentHelper. Every setter raises a change
 * notification for bindings.
 */
using System.Windows;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using LogLevel = Gurock.SmartInspect.Level;

namespace ZenreVex.PopupHudEditor
{
    public partial class HandsCounterCellContentViewModel : ViewModelBase<HandsCounterCellContent>,
        IFilterContainer, IMultiEntityCellContent, IHasCloneExecute, IHasCloneAndReplaceExecute, IHasEditExecute,
        IMultiEntityContainer<Filter>, IMultiEntityContainer, IHasTemplatableFontOptionsViewModel, IHasAlignment
    {
        #region Prop

        /// <summary>
        /// Assign this before SetModel, because SetModel passes the current value to the font
        /// options view model it creates.
        /// </summary>
        private UndoRedoManager undoRedoManager;
        public UndoRedoManager UndoRedoManager
        {
            get { return undoRedoManager; }
            set { undoRedoManager = value; }
        }

        #endregion

        #region Public Methods

        public override void SetModel(HandsCounterCellContent model)
        {
            this.HorizontalAlignment = model.HorizontalAlignment;

            // Uses the model's templatable font options only when they exist and IsValid returns
            // true; otherwise it wraps FontOptions.Default, so a model saved without font settings
            // gets the default font.
            FontOptions = new TemplatableViewModel<FontOptions, FontOptionsViewModel>
            (
                model?.TemplatableFontOptions?.IsValid() == true
                    ? model.TemplatableFontOptions
                    : new Templatable<FontOptions>(Common.FontOptions.Default), 
                x => new FontOptionsViewModel(x), UndoRedoManager
            );

            // Resolves the display name from the filter id. If no filter is found, Name becomes
            // "not found", while EntityId still keeps the id.
            this.Name = model.FilterId.GetFilter()?.Name ?? "not found";
            this.EntityId = model.FilterId;
            this.VerticalAlignment = model.VerticalAlignment;
        }

        public override HandsCounterCellContent GetModel(HandsCounterCellContent model)
        {
            model.TemplatableFontOptions = FontOptions.GetModelOrNull();
            model.HorizontalAlignment = this.HorizontalAlignment;
            model.VerticalAlignment = this.VerticalAlignment;  
            // FilterId reads EntityId, so this writes whichever id was last set by SetModel,
            // CloneAndReplaceExecute or a direct assignment.
            model.FilterId = this.FilterId;

            return model;
        }

        public int FilterId
        {
            get { return EntityId; }
            set { EntityId = value; }
        }
        public object CloneExecute()
        {
            // Clones the referenced filter and opens its editor, but this cell keeps pointing at
            // the original filter; returns null when the id matches no filter.
            return new MultiEntityCellContentHelper<Filter>().CloneExecute(this.EntityId);
        }

        public object CloneAndReplaceExecute()
        {
            // Unlike CloneExecute, this repoints the cell at the clone, so a later GetModel stores
            // the clone's id and name.
            var clonedFilter = new MultiEntityCellContentHelper<Filter>().CloneExecute(EntityId);
            if (clonedFilter != null)
            {
                this.EntityId = clonedFilter.Id;
                this.Name = clonedFilter.Name;
            }

            return clonedFilter;
        }

        public void EditExecute()
        {
            new MultiEntityCellContentHelper<Filter>().EditExecute(EntityId);
        }

        #endregion

        #region Props

        /// <summary>
        /// Stays -1 until SetModel assigns the model's filter id.
        /// </summary>
        public int EntityId { get; set; } = -1;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public System.Windows.VerticalAlignment VerticalAlignment
        {
            get { return verticalAlignment; }
            set
            {
                verticalAlignment = value;
                RaisePropertyChanged(nameof(VerticalAlignment));
            }
        }

        public System.Windows.HorizontalAlignment HorizontalAlignment
        {
            get { return horizontalAlignment; }
            set
            {
                horizontalAlignment = value;
                RaisePropertyChanged(nameof(HorizontalAlignment));
            }
        }

        public Common.TemplatableViewModel<FontOptions, FontOptionsViewModel> FontOptions
        {
            get { return fontOptions; }
            set
            {
                fontOptions = value;
                RaisePropertyChanged(nameof(FontOptions));
            }
        }

        #endregion

        #region Fields

        private string name;
        private VerticalAlignment verticalAlignment = VerticalAlignment.Center;
        private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Center;
        private TemplatableViewModel<FontOptions, FontOptionsViewModel> fontOptions;

        #endregion
    }
}
