using System;
using Common;

namespace ZenreVex.Common
{
    public partial class MultiEntityEditorViewModel<T, TViewModel>
    {
        /// <summary>
        /// The editor of the entities of type T: their tree (a copy of the program's tree of T) and the pool of
        /// the view models opened in it; the entity chosen in the tree is opened, the given one first.
        /// </summary>
        public MultiEntityEditorViewModel(T entity, Func<T, TViewModel> viewModelContructor)
        {
            this.viewModelContructor = viewModelContructor;

            EntitiesTree = TreeHelper.CloneMultiEntityTree<T>();
            EntitiesPool = new ViewModelsPool<T, TViewModel>(viewModelContructor);
            NavigationMenu = new NavigationMenuViewModel();

            EntitiesTree.SelectedEntityChanged += SetEntity;

            SetEntity(entity);
        }
    }
}
