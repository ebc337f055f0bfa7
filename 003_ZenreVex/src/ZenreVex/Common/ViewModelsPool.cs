/*
 * Wraps an ItemsPool of view models so callers can select by model, reusing a pooled view model
 * whose model is equal and otherwise building one with the supplied factory. The pool's
 * SelectedItemChanged event feeds SelectedItem, which raises change notifications for bindings,
 * and the next/previous commands hand navigation to the pool, enabled only while its
 * HasNextItems/HasPreviousItems allow.
 */
using Common;
using System;
using System.Linq;
using System.Windows.Input;

namespace ZenreVex.Common
{
    public class ViewModelsPool<TModel, TViewModel>
        : ObservableObject
        where TViewModel : ViewModelBase<TModel>
    {
        private readonly Func<TModel, TViewModel> constructorFunc;

        public ItemsPool<TViewModel> Pool;

        private TViewModel selectedItem;

        private ICommand selectNextItemCommand;
        private ICommand selectPreviousItemCommand;

        public ViewModelsPool(Func<TModel, TViewModel> constructorFunc)
        {
            Pool = new ItemsPool<TViewModel>();

            this.constructorFunc = constructorFunc;

            // SelectedItem follows the pool's reported selection; setting SelectedItem directly is
            // never pushed back into the pool.
            Pool.SelectedItemChanged += x => SelectedItem = x;

            SelectNextItemCommand = new RelayCommand(
                () => Pool.SelectNextItem(), 
                () => Pool.HasNextItems);

            SelectPreviousItemCommand = new RelayCommand(
                () => Pool.SelectPreviousItem(), 
                () => Pool.HasPreviousItems);
        }

        #region Properties
        public TViewModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        public ICommand SelectNextItemCommand
        {
            get { return selectNextItemCommand; }
            set
            {
                selectNextItemCommand = value;
            }
        }

        public ICommand SelectPreviousItemCommand
        {
            get { return selectPreviousItemCommand; }
            set
            {
                selectPreviousItemCommand = value;
            }
        }
        #endregion

        #region Methods

        public TViewModel SelectModel(TModel model)
        {
            // Models are matched with object.Equals, so selecting an equal model again reuses the
            // first matching view model instead of building another.
            var item = Pool.GetAllItems().FirstOrDefault(x => Equals(x.Model, model));
            if (item == null)
                item = constructorFunc(model);

            Pool.SelectItem(item);

            return item;
        }
        #endregion
    }
}
