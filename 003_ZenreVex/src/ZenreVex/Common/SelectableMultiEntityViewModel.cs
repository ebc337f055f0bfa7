/*
 * Holds one selectable MultiEntity for binding by wrapping the model in a MultiEntityViewModel
 * exposed as Entity. ChangeCommand lets the user pick a replacement through the search dialog.
 * After a pick, Entity is replaced first, which raises its property change, and then
 * SelectionEntityChanged passes the chosen model to listeners.
 */
using System;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
    public class SelectableMultiEntityViewModel<T> : ViewModelBase<T> where T : MultiEntity, new()
    {
        public event Action<T> SelectionEntityChanged;

        public SelectableMultiEntityViewModel(T model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
            // Starts with an empty handler so Change can invoke the event without a null check.
            SelectionEntityChanged = a => { };
            ChangeCommand = new RelayCommand(Change);
        }

        public override void SetModel(T model)
        {
            // A null model is ignored, leaving any earlier Entity in place.
            if (model != null)
                Entity = new MultiEntityViewModel<T>(model);
        }

        public override T GetModel(T model)
        {
            return Entity?.GetModel();
        }

        public MultiEntityViewModel<T> Entity
        {
            get => entity;
            set
            {
                entity = value;
                RaisePropertyChanged("Entity");
            }
        }

        public ICommand ChangeCommand
        {
            get => changeCommand;
            set => changeCommand = value;
        }

        private void Change()
        {
            var user = SearchMultiEntityDialogService.ShowSearchDialog<T>();
            // A null result leaves Entity unchanged and raises no event.
            if (user != null)
            {
                Entity = new MultiEntityViewModel<T>(user);
                SelectionEntityChanged(user);
            }
        }

        public int GetId()
        {
            var multiEntity = (MultiEntity)GetModel();
            // Gives 0 when the model is null.
            return multiEntity?.Id ?? 0;
        }

        private MultiEntityViewModel<T> entity;
        private ICommand changeCommand;
    }
}
