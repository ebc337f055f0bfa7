/*
 * Drives an editor for multi-entities of type T by pairing a tree of entities with a pool of view
 * models that tracks the selected item. Save and clone both act on the pool's selection. Clone
 * copies the selected model through the factory, selects the copy in the pool and then selects its
 * node in the tree, so both stay in step. In dialog mode the OK command stores the selected model
 * in DialogResult and then raises DialogSuccess.
 */
using System;
using ZenreVex.Common;
using System.Windows.Input;
using ZenreVex.DataView;
using System.Windows;
using Common;

namespace ZenreVex.Common
{
    public partial class MultiEntityEditorViewModel<T, TViewModel> : ObservableObject, IDialogViewModel<T>
    where T : MultiEntity where TViewModel : ViewModelBase<T>
    {
        /// <summary>
        /// Reads, by reflection, a static property named after T with "sEditor" appended; for a
        /// type named Badge it reads BadgesEditor. Properties.Common must define such a property
        /// for each T used, or GetValue is called on a null result.
        /// </summary>
        public string EditorsTitle => (string)typeof(Properties.Common).GetProperty($"{typeof(T).Name}sEditor").GetValue(null);

        private readonly Func<T, TViewModel> viewModelContructor;
                
        private bool _isInDialogMode;

        public bool IsInDialogMode { get { return _isInDialogMode; } set { _isInDialogMode = value; RaisePropertyChanged(nameof(IsInDialogMode)); } }

        private MultiEntityRootFolder<T> _entitiesTree;

        public MultiEntityRootFolder<T> EntitiesTree
        {
            get { return _entitiesTree; }
            set { _entitiesTree = value; RaisePropertyChanged(nameof(EntitiesTree)); }
        }

        private ViewModelsPool<T, TViewModel> _entitiesPool;

        public ViewModelsPool<T, TViewModel> EntitiesPool
        {
            get { return _entitiesPool; }
            set { _entitiesPool = value; RaisePropertyChanged(nameof(EntitiesPool)); }
        }

        private NavigationMenuViewModel _navigationMenu;

        public NavigationMenuViewModel NavigationMenu
        {
            get { return _navigationMenu; }
            set { _navigationMenu = value; RaisePropertyChanged(nameof(NavigationMenu)); }
        }

        /// <summary>
        /// Save is enabled only while the pool has a selected item, and it passes that item's model
        /// to SaveEntity.
        /// </summary>
        public ICommand SaveCommand { get { return new RelayCommand(() => MultyEntityExtensions.SaveEntity(EntitiesPool.SelectedItem.GetModel()), SaveCanExecute); } }

        public virtual bool SaveCanExecute() { return EntitiesPool.SelectedItem != null; }

        public ICommand CloneCommand { get { return new RelayCommand(OnClone, OnCloneCanExecute); } }

        public ICommand OkCommand
        {
            get
            {
                return new RelayCommand(OkExecute, OnOkCanExecute);
            }
        }


        /// <summary>
        /// OK is available only in dialog mode, and derived classes can override this to add
        /// further conditions.
        /// </summary>
        public virtual bool OnOkCanExecute()
        {
            if (!IsInDialogMode)
                return false;

            return true;
        }

        public void OkExecute()
        {
            // With no selection, DialogResult becomes null and DialogSuccess still fires.
            DialogResult = EntitiesPool.SelectedItem?.GetModel();
            _dialogOkClick?.Invoke();
        }

        private void OnClone()
        {
            var selectedEntity = EntitiesPool.SelectedItem?.GetModel();
            if(selectedEntity != null)
            {
                var clonedInstance = Workflow.Get<Factory<T>>().CloneObject(selectedEntity);

                // The clone is selected in the pool before its tree node is looked up. The node is
                // then marked selected and set as the tree's selection.
                EntitiesPool.SelectModel(clonedInstance);
                var item = EntitiesTree.GetTreeItem(clonedInstance);
                item.IsSelected = true;
                EntitiesTree.SelectedItem = item;
            }
        }

        private bool OnCloneCanExecute()
        {
            return EntitiesPool.SelectedItem != null;
        }

        private event Action _dialogOkClick;

        /// <summary>
        /// Subscriptions are forwarded to _dialogOkClick, which OkExecute raises after setting
        /// DialogResult.
        /// </summary>
        public event Action DialogSuccess
        {
            add { _dialogOkClick += value; }
            remove { _dialogOkClick -= value; }
        }

        private event Action _dialogCancelClick;

        public event Action DialogCanceled
        {
            add { _dialogCancelClick += value; }
            remove { _dialogCancelClick -= value; }
        }


        public T DialogResult { get; set; }

        /// <summary>
        /// A null entity is ignored, and the pool reselects only when its current model differs
        /// from the given one.
        /// </summary>
        private void SetEntity(T entity)
        {
            if (entity != null)
            {
                if (EntitiesPool.SelectedItem?.Model != entity)
                {
                    EntitiesPool.SelectModel(entity);
                }
            }
        }
    }
}
