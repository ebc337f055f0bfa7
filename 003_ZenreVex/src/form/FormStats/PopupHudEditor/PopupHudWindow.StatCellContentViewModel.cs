/*
 * Edit-time view model for a table cell that shows one entity of type T, exposing the cell's
 * settings as bindable properties. SetModel copies a StatCellContent<T> into the properties, and
 * GetModel writes them back into a model, so the editor reads and writes through these two
 * methods. Several model flags are stored negated and are flipped in each direction. Color ranges,
 * the color-source filter and the assigned-popup dialog are built lazily from the model on first
 * use. Clone and edit commands delegate to MultiEntityCellContentHelper<T>, keyed by the current
 * entity id.
 */
using System;
using System.Collections.Generic;
using Common;
using System.Windows;
using System.Linq.Expressions;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public class StatCellContentViewModel<T> : ViewModelBase<StatCellContent<T>>, IHasAlignment, IMultiEntityContainer<T>, IMultiEntityContainer, IMultiEntityCellContent, IHasCloneExecute, IHasCloneAndReplaceExecute, IHasEditExecute, IHasTemplatableFontOptionsViewModel where T : MultiEntity
    {
        /// <summary>
        /// Handed to the font options view model built in SetModel.
        /// </summary>
        private readonly UndoRedoManager undoRedoManager;
        private string _name;
        private TemplatableViewModel<FontOptions, FontOptionsViewModel> _fontOptions;
        private ListViewModel<ColorRange, ColorRangeViewModel> _colorRanges;
        private bool _isColorDependsOnAnotherFilter;
        private SelectableMultiEntityViewModel<Filter> _filterToGetColor;
        private bool _showVsHeroInScopes;
        private bool _substituteByVsHero;
        private System.Windows.HorizontalAlignment _horizontalAlignment;
        private System.Windows.VerticalAlignment _verticalAlignment;
        private bool _isPopupAssigned;
        private AssignedPopupDialogViewModel _assignedPopupDialog;
        private int _entityId;

        public StatCellContentViewModel( StatCellContent< T > model, UndoRedoManager undoRedoManager,object parent) : base(model, false,parent)
        {
            this.undoRedoManager = undoRedoManager;
            SetModel(model);
        }

        public override void SetModel(StatCellContent<T> model)
        {
            // The name comes from looking up the entity by id. If no entity of type T is found,
            // the cell shows "not found" and still keeps the id.
            Name = model.EntityId.GetEntity<T>()?.Name ?? "not found";
            EntityId = model.EntityId;
            try
            {
                // Missing font options fall back to a default template. An
                // InvalidOperationException while building the view model also falls back to the
                // default.
                FontOptions = new TemplatableViewModel<FontOptions, FontOptionsViewModel>( model?.TemplatableFontOptions ?? new Templatable<FontOptions>(ZenreVex.Common.FontOptions.Default) , x => new FontOptionsViewModel(x),undoRedoManager);
            }
            catch (InvalidOperationException)
            {
                FontOptions = new TemplatableViewModel<FontOptions, FontOptionsViewModel>(new Templatable<FontOptions>(ZenreVex.Common.FontOptions.Default), x => new FontOptionsViewModel(x), undoRedoManager);
            }
            

            // Only a dependency id that resolves to a valid filter turns the flag on; the filter
            // itself is loaded lazily by FilterToGetColor.
            if (model.ColorRangesDependancyId.IsValidEntityId<Filter>())
            {
                IsColorDependsOnAnotherFilter = true;
            }

            // The model stores these two settings as DoNot flags, so they are negated here and
            // negated back in GetModel.
            ShowVsHeroInScopes = !model.DoNotShowVsHeroStatInScopes;
            SubstituteByVsHero = !model.DoNotSubstituteByVsHeroStat;
            HorizontalAlignment = model.HorizontalAlignment;
            VerticalAlignment = model.VerticalAlignment;
            IsPopupAssigned = model.IsPopupAssigned;
        }

        public override StatCellContent<T> GetModel(StatCellContent<T> model)
        {
            model.EntityId = EntityId;
            // An empty color range list is stored as null, so a cell with no ranges writes null
            // whether its list was never filled or was cleared.
            model.ColorRanges = ColorRanges?.GetModel() ?? Model.ColorRanges;
            if (model.ColorRanges != null && model.ColorRanges.Count == 0) model.ColorRanges = null;
            model.DoNotShowVsHeroStatInScopes= !ShowVsHeroInScopes;
            model.DoNotSubstituteByVsHeroStat = !SubstituteByVsHero;
            model.HorizontalAlignment = HorizontalAlignment;
            model.VerticalAlignment = VerticalAlignment;
            // The dependency id is 0 when the color does not follow another filter, and also when
            // no filter is selected.
            if (IsColorDependsOnAnotherFilter)
            {
                model.ColorRangesDependancyId = FilterToGetColor?.GetModel()?.Id ?? 0;
            }
            else
            {
                model.ColorRangesDependancyId = 0;
            }
            // A popup counts as assigned only if the flag is on and the dialog holds a non-zero
            // popup id. Otherwise AssignedPopupId is left unchanged in the target model.
            model.IsPopupAssigned = IsPopupAssigned && (AssignedPopupDialog?.AssigenPopupId ?? 0) != 0;
            if (model.IsPopupAssigned) model.AssignedPopupId = AssignedPopupDialog?.AssigenPopupId ?? 0;

            model.TemplatableFontOptions = FontOptions.GetModelOrNull();

            return model;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value;RaisePropertyChanged();}
        }

        public TemplatableViewModel<FontOptions, FontOptionsViewModel> FontOptions
        {
            get { return _fontOptions; }
            set { _fontOptions = value;RaisePropertyChanged(); }
        }

        public ListViewModel<ColorRange, ColorRangeViewModel> ColorRanges
        {
            get
            {
                // Created on first read from the model's ranges, or from an empty list when the
                // model has none.
                return _colorRanges ??
                       ( _colorRanges = new ListViewModel<ColorRange, ColorRangeViewModel>(Model.ColorRanges ??
                                                                                           new List<ColorRange>()) );
            }
            set
            {
                _colorRanges = value;
                RaisePropertyChanged();
            }
        }

        public bool IsColorDependsOnAnotherFilter
        {
            get
            {
                return _isColorDependsOnAnotherFilter;
            }
            set
            {
                _isColorDependsOnAnotherFilter = value;
                RaisePropertyChanged();
            }
        }

        public SelectableMultiEntityViewModel< Filter >FilterToGetColor
        {
            get
            {
                // Built on first read from the filter found by the model's dependency id.
                return _filterToGetColor ?? ( _filterToGetColor = new SelectableMultiEntityViewModel<Filter>(Model.ColorRangesDependancyId.GetEntity<Filter>(), true));
            }
            set
            {
                _filterToGetColor = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowVsHeroInScopes
        {
            get { return _showVsHeroInScopes; }
            set
            {
                _showVsHeroInScopes = value;
                RaisePropertyChanged();
            }
        }

        public bool SubstituteByVsHero
        {
            get { return _substituteByVsHero; }
            set
            {
                _substituteByVsHero = value;
                RaisePropertyChanged();
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set
            {
                _horizontalAlignment = value;
                RaisePropertyChanged();
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
            set
            {
                _verticalAlignment = value;
                RaisePropertyChanged();
            }
        }

        public bool IsPopupAssigned
        {
            get { return _isPopupAssigned;}
            set
            {
                _isPopupAssigned = value;
                // Turning the flag on creates the dialog only once, preset with the model's popup
                // id. Turning it off keeps the dialog, so switching back on restores the earlier
                // choice.
                if (value)
                {
                    if (AssignedPopupDialog == null)
                    {
                        AssignedPopupDialog = new AssignedPopupDialogViewModel(Model.AssignedPopupId);
                    }
                }
                RaisePropertyChanged();
            }
        }

        public AssignedPopupDialogViewModel AssignedPopupDialog
        {
            get { return _assignedPopupDialog; }
            set
            {
                _assignedPopupDialog = value;
                RaisePropertyChanged();
            }
        }

        public int EntityId
        {
            get { return _entityId; }
            set
            {
                _entityId = value;
                RaisePropertyChanged();
            }
        }

        public object CloneExecute()
        {
            return new MultiEntityCellContentHelper<T>().CloneExecute(EntityId);
        }

        /// <summary>
        /// Works like CloneExecute but also points this cell at the clone's id and name. A null
        /// result from the helper leaves the cell unchanged and returns null.
        /// </summary>
        public object CloneAndReplaceExecute()
        {
            var stat = new MultiEntityCellContentHelper<T>().CloneExecute(EntityId);
            if (stat == null) return null;
            EntityId = stat.Id;
            Name = stat.Name;
            return stat;
        }

        public void EditExecute()
        {
            new MultiEntityCellContentHelper<T>().EditExecute(EntityId);
        }
    }
}
