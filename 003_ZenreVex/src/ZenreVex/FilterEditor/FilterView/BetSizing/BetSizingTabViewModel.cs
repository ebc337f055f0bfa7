/*
 * Bet-sizing tab of the filter editor. It wraps a filter's bet-sizing options in a list view model
 * that shares the tab's UndoRedoManager. IsDefault tracks whether that list is empty and follows
 * additions and removals through a collection-change subscription. GetModel writes the list back
 * into the filter, and selecting the tab raises Selected.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Collections.Specialized;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public partial class BetSizingTabViewModel : global::Common.ViewModelBase<Filter>, Common.IUndoRedoScope, Common.ISelectable
    {
        public event Action<BetSizingTabViewModel> Selected = delegate { };
        public UndoRedoManager UndoRedoManager { get; set; }

        private Common.ListViewModel<BetSizingOption, BetSizingOptionViewModel> betSizingListViewModel;
        private bool isDefault;
        private bool isSelected;

        public override void SetModel(Filter model)
        {
            // UndoRedoManager has to be assigned before this call because it is passed to the new
            // list here.
            BetSizingOptions = new BetSizingListViewModel(model.BetSizing.BetSizingOptions, UndoRedoManager);
            // Runs before the handler is attached, so the loaded item count sets the initial state
            // directly.
            SetDefaultValue();
            BetSizingOptions.Items.CollectionChanged += BetSizingOptions_CollectionChanged;
        }

        public override Filter GetModel(Filter model)
        {
            // Replaces the filter's option list reference with whatever the list view model
            // returns.
            List<BetSizingOption> options = BetSizingOptions.GetModel();
            model.BetSizing.BetSizingOptions = options;

            return model;
        }

        public Common.ListViewModel<BetSizingOption, BetSizingOptionViewModel> BetSizingOptions
        {
            get { return betSizingListViewModel; }
            set
            {
                betSizingListViewModel = value;
                RaisePropertyChanged("BetSizingOptions");
            }
        }

        public bool IsDefault
        {
            get { return isDefault; }
            set
            {
                isDefault = value;
                RaisePropertyChanged("IsDefault");
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Selected fires only on a false-to-true change. Setting true again, or setting
                // false, does not raise it, but IsSelected is still announced.
                bool changed = isSelected != value;
                isSelected = value;
                if (changed && value)
                {
                    Selected.Invoke(this);
                }

                RaisePropertyChanged("IsSelected");
            }
        }

        private void SetDefaultValue()
        {
            // For example, 0 items gives true and 3 gives false.
            bool isNewValue = BetSizingOptions.Items.Count == 0;

            // The guard keeps IsDefault from raising a property change when the value has not
            // changed.
            if (IsDefault != isNewValue)
            {
                IsDefault = isNewValue;
            }
        }

        private void BetSizingOptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetDefaultValue();
        }
	}
}
