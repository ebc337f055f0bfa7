/*
 * Keeps a list of selectable items of type T and the current selection, and exposes commands that
 * create, clone, delete, switch and rename items. Creation, cloning and deletion go through a
 * FactoryWithDialogs, and the list changes only when the factory returns an item or confirms a
 * deletion. Created and cloned items are added, selected and put in edit mode. Changes of
 * selection are reported through SelectedItemChanged as well as PropertyChanged.
 */
using System;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using RelayCommand = Common.RelayCommand;

namespace ZenreVex.PopupHudEditor
{
    public partial class MultiEntitySelectionDialogViewModel<T> : ObservableObject where T : MultiEntity, new()
    {
        #region Fields

        private FactoryWithDialogs<T> factory;
        public event Action<T> SelectedItemChanged;
        private T selectedItem;

        private System.Collections.ObjectModel.ObservableCollection<T> availableItems;
        private bool isSelectedItemInEditMode;

        #endregion

        #region Properties

        public T SelectedItem
        {
            get => selectedItem;
            set
            {
                // The event fires only when the new value compares unequal to the old one, but
                // PropertyChanged is raised on every set.
                var isChanged = (value != selectedItem);
                selectedItem = value;

                if (isChanged)
                {
                    SelectedItemChanged.Invoke(value);
                }

                RaisePropertyChanged("SelectedItem");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<T> AvailableItems
        {
            get => availableItems;
            set
            {
                availableItems = value;
                RaisePropertyChanged("AvailableItems");
            }
        }

        public bool IsSelectedItemInEditMode
        {
            get => isSelectedItemInEditMode;
            set
            {
                isSelectedItemInEditMode = value;
                RaisePropertyChanged("IsSelectedItemInEditMode");
            }
        }

        #endregion

        #region Public properties

        public RelayCommand CloneCommand { get; set; }

        public ICommand CreateCommand { get; set; }

        public RelayCommand<T> DeleteCommand { get; set; }

        public RelayCommand<T> SwitchSelectedItemCommand { get; set; }

        public ICommand RenameCommand { get; set; }

        #endregion

        #region Public methods

        private void CreateObject()
        {
            var newItem = factory.CreateObject("new name");
            // A null result leaves the list, the selection and edit mode untouched.
            if (newItem != null)
            {
                AvailableItems.Add(newItem);
                SelectedItem = newItem;
                IsSelectedItemInEditMode = true;
            }
        }

        private void CloneObject()
        {
            // Needs a selected item; CloneCommand checks for one through IsSelectedItemNotNull
            // before it can run.
            var newItem = factory.CloneObject(SelectedItem.CreateCloneName(), SelectedItem);
            if (newItem != null)
            {
                AvailableItems.Add(newItem);
                SelectedItem = newItem;
                IsSelectedItemInEditMode = true;
            }
        }

        private void DeleteObject(T obj)
        {
            // Nothing changes unless DeleteWithDialog returns true.
            if (factory.DeleteWithDialog(obj))
            {
                AvailableItems.Remove(obj);

                // When the deleted item was the selected one, clearing the selection raises
                // SelectedItemChanged with null.
                if (SelectedItem == obj)
                {
                    SelectedItem = null;
                }
            }
        }

        void AddItemToAvailableItems(T x)
        {
            AvailableItems.Add(x);
        }

        bool IsSelectedItemNotNull()
        {
            return SelectedItem != null;
        }

        private void SwitchSelectedItem(T x)
        {
            SelectedItem = x;
        }

        private void Rename()
        {
            IsSelectedItemInEditMode = true;
        }

        private bool CanRename()
        {
            return SelectedItem != null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Clone and Rename are enabled only while an item is selected, and Delete only for a
        /// non-null argument; Create and Switch have no condition.
        /// </summary>
        private void RegisterCommands()
        {
            CloneCommand = new RelayCommand(CloneObject, IsSelectedItemNotNull);
            CreateCommand = new RelayCommand(CreateObject);
            DeleteCommand = new RelayCommand<T>(DeleteObject, (x) => x != null);
            SwitchSelectedItemCommand = new RelayCommand<T>(SwitchSelectedItem);

            RenameCommand = new RelayCommand(Rename, CanRename);
        }

        #endregion
    }
}
