/*
 * Wraps an ActionRow model and keeps its actions as an observable list of ActionInFilterViewModel
 * children. SetModel turns the model's actions into child view models through AddAction without
 * undo entries, and GetModel writes the children back into the model. InsertAction and
 * RemoveAction each run inside an undo transaction, push the inverse operation, change the list,
 * move the selection and publish an event through EventAggregator. Changes to the row's own
 * selection are published as ActionRowSelected or ActionRowUnselected events.
 */
using Common;
using static Common.Workflow;

using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;


namespace ZenreVex.FilterEditor
{
    // Класс отвечает за представление строк действий, которые выбираются в роли фильтров, на панели
    // с фильтрованием рук. При добавлении/удалении действия в/из филтра - вид обновляется.
    public partial class ActionRowViewModel : ViewModelBase<ActionRow>, ISelectable
    {
        
        #region Private fields

        readonly UndoRedoManager undoManager;

        /// <summary>
        /// True only while SetModel is loading children, so that InsertAction does not auto-select
        /// them.
        /// </summary>
        private bool isModelUpdate;
        #region Command

        RelayCommand<FilterActionTypes> addNewActionCommand;
        
        RelayCommand<ActionInFilterViewModel> removeActionCommand;

        #endregion

        #endregion

        #region Model

        public override void SetModel(ActionRow model)
        {
            // Actions must already be assigned before this runs, because AddAction inserts into
            // it.
            isModelUpdate = true;

            // Когда создается модель заполненной `действиями`, они преобразуются 
            // во вьюхи и добавляются к родительской `Action`-вьюхе
            model.Actions.ForEach(action =>
            {
                var newAction = new ActionInFilterViewModel(action, true, this);
                // pushUndo is false so that loading a model leaves nothing to undo.
                AddAction(newAction, false);
            });

            isModelUpdate = false;
        }

        public override ActionRow GetModel(ActionRow model)
        {
            // Replaces the model's list with fresh models taken from the children in their current
            // order.
            model.Actions = Actions.Select(x => x.GetModel()).ToList();

            return model;
        }
        #endregion



        #region Binded Properties

        ObservableCollection<ActionInFilterViewModel> actions;
        public ObservableCollection<ActionInFilterViewModel> Actions
        {
            get
            {
                return actions;
            }
            set
            {
                actions = value;
                RaisePropertyChanged("Actions");
            }
        }


        bool isSelected;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                bool oldIsSelected = isSelected;
                isSelected = value;
                // PropertyChanged is raised on every set, but the selection events below fire only
                // when the value actually flips.
                RaisePropertyChanged("IsSelected");

                if(oldIsSelected != value)
                {
                    if(value)
                    {
                        EventAggregator.GetEvent<ActionRowSelected>().Publish(this);
                    }
                    else
                    {
                        EventAggregator.GetEvent<ActionRowUnselected>().Publish(this);
                    }
                }
            }
        }

        private bool isActionsEmpty;

        public bool IsActionsEmpty
        {
            get
            {
                // The getter always recomputes from the list. The setter is used to raise the
                // change notification so that bindings re-read the count.
                return Actions.Count == 0;
            }
            set
            {
                isActionsEmpty = value;
                RaisePropertyChanged("IsActionsEmpty");
            }
        }


        public bool IsDefault
        {
            get
            {
                // A row with no actions counts as the default row.
                return IsActionsEmpty;
            }
        }

        bool isFirstInList;
        public bool IsFirstInList
        {
            get
            {
                return isFirstInList;
            }
            set
            {
                isFirstInList = value;
                RaisePropertyChanged("IsFirstInList");
            }
        }



        public RelayCommand<FilterActionTypes> AddNewActionCommand
        {
            get
            {
                return addNewActionCommand;
            }
            set
            {
                addNewActionCommand = value;
            }
        }

        public RelayCommand<ActionInFilterViewModel> RemoveActionCommand
        {
            get
            {
                return removeActionCommand;
            }
            set
            {
                removeActionCommand = value;
            }
        }
        #endregion

        #region Private methods

        private void ExecuteAddNewAction(FilterActionTypes actionType)
        {
            // Builds a new action model from the picked filter action type, then wraps it in a
            // view model and appends it with undo.
            AddAction(new ActionInFilterViewModel(new ActionInFilter(FilterActionTypesHelper.GetActionType(actionType),
                                                                        FilterActionTypesHelper.IsPlayersAction(actionType),  null), true, this));
        }
        #endregion

        #region Public methods and delegates

        public void AddAction(ActionInFilterViewModel action, bool pushUndo = true)
        {
            // Appending means inserting at the current count; for example, with 3 actions the new
            // one goes to index 3.
            InsertAction(Actions.Count, action, pushUndo);
        }

        public void InsertAction(int index, ActionInFilterViewModel action, bool pushUndo = true)
        {
            using (var undoTransaction = new UndoTransaction(undoManager, "InsertActoin"))
            {
                if (pushUndo)
                {
                    // The undo step removes this same instance, so redo and undo round-trip the
                    // same view model.
                    undoManager.Push(new UndoRedoOperation<ActionRowViewModel>(x => x.RemoveAction(action)),
                                        this);
                }

                // добавление действия
                Actions.Insert(index, action);

                // A newly inserted action takes the selection unless a model is being loaded or it
                // is already selected.
                if (!isModelUpdate && !action.IsSelected)
                {
                    action.IsSelected = true;
                }

                EventAggregator.GetEvent<ActionAdded>().Publish(action);
            }
        }

        public void RemoveAction(ActionInFilterViewModel action)
        {
            using (var undoTransaction = new UndoTransaction(undoManager, "RemoveActoin"))
            {
                // The index is captured before removal so that undo reinserts the action at its
                // old position.
                var index = Actions.IndexOf(action);
                action.IsSelected = false;

                undoManager.Push(new UndoRedoOperation<ActionRowViewModel>(x => x.InsertAction(index, action)),
                                    this);

                Actions.Remove(action);

                // The selection moves to the neighbour that took the removed slot, or else to the
                // new last item. For A,B,C: removing B selects C, removing C selects B, and
                // removing the only action leaves nothing selected.
                if (Actions.Count > index)
                {
                    Actions[index].IsSelected = true;
                }
                else if (Actions.Count > 0)
                {
                    Actions.Last().IsSelected = true;
                }

                EventAggregator.GetEvent<ActionRemoved>().Publish(action);
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Tells the parent StreetFilterOptionsViewModel, found through the view model tree,
            // that this row's items changed, then refreshes IsActionsEmpty for bindings.
            var parent = ViewModelTreeHelper.FindParent<StreetFilterOptionsViewModel>(this);
            parent.OnChildRowItemsChanged(this);
            IsActionsEmpty = Actions.Count == 0;
        }
        #endregion

    }
}
