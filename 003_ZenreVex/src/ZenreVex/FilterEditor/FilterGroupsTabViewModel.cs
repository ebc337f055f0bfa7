/*
 * View model for one filter's groups tab. It holds two lists of chosen filter groups, postflop
 * groups and board groups, each built from the ID lists stored on the filter. SetModel loads both
 * lists, works out IsDefault, and then recomputes it whenever either list's items change. GetModel
 * writes the current group IDs back onto the filter in list order. Selecting the tab raises the
 * Selected event.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using System;
using System.Linq;

namespace ZenreVex.FilterEditor
{
    public partial class FilterGroupsTabViewModel : ViewModelBase<Filter>, ISelectable, IUndoRedoScope
    {
        /// <summary>
        /// Starts with an empty handler, so Selected can be invoked without a null check.
        /// </summary>
        public event Action<FilterGroupsTabViewModel> Selected = o => { };
        public UndoRedoManager UndoRedoManager { get; set; }

        public override void SetModel(Filter model)
        {
            // UndoRedoManager is passed into both lists here, so it must be set before SetModel is
            // called, or they receive null.
            PostflopGroups = new SelectedFilterGroupsViewModel(model.GroupsIds.GetEntities<FilterGroup>().ToList(), UndoRedoManager);
            BoardGroups = new SelectedFilterGroupsViewModel(model.BoardGroupsIds.GetEntities<FilterGroup>().ToList(), UndoRedoManager);
            // Run once before subscribing, so IsDefault is correct even if neither collection ever
            // changes.
            OnGroupsChanged();
            PostflopGroups.Items.CollectionChanged += (o, s) => OnGroupsChanged();
            BoardGroups.Items.CollectionChanged += (o, s) => OnGroupsChanged();
        }

        public override Filter GetModel(Filter model)
        {
            // Replaces the stored ID lists outright, keeping the order the groups have in each
            // list.
            model.GroupsIds = PostflopGroups.GetModel().Select(o => o.Id).ToList();
            model.BoardGroupsIds = BoardGroups.GetModel().Select(o => o.Id).ToList();
            return model;
        }

        private AvailableFilterGroupsViewModel _AvailableGroups;
        public AvailableFilterGroupsViewModel AvailableGroups
        {
            get { return _AvailableGroups; }
            set 
            { 
                _AvailableGroups = value;
                RaisePropertyChanged(() => AvailableGroups);
            }
        }

        private SelectedFilterGroupsViewModel _PostflopGroups;
        public SelectedFilterGroupsViewModel PostflopGroups
        {
            get { return _PostflopGroups; }
            set
            {
                _PostflopGroups = value;
                RaisePropertyChanged(() => PostflopGroups);
            }
        }

        private SelectedFilterGroupsViewModel _BoardGroups;
        public SelectedFilterGroupsViewModel BoardGroups
        {
            get { return _BoardGroups; }
            set
            {
                _BoardGroups = value;
                RaisePropertyChanged(() => BoardGroups);
            }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                bool c = _IsSelected != value;
                _IsSelected = value;
                // Selected fires only on a false-to-true change, while the property notice fires
                // on every assignment.
                if (c && value)
                    Selected(this);
                RaisePropertyChanged(() => IsSelected);
            }
        }

        private bool _IsDefault;
        public bool IsDefault
        {
            get { return _IsDefault; }
            set { _IsDefault = value; RaisePropertyChanged(() => IsDefault); }
        }

        private void OnGroupsChanged()
        {
            // True only when both lists are empty; one board group with no postflop groups gives
            // false.
            IsDefault = BoardGroups.Items.Count == 0 && PostflopGroups.Items.Count == 0;
        }
    }
}
