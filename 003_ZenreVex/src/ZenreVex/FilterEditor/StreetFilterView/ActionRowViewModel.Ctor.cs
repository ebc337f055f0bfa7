using Common;

using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

using System.Collections.ObjectModel;

namespace ZenreVex.FilterEditor
{
    public partial class ActionRowViewModel
    {
        // Строка действий улицы: действия строки загружаются из модели, после чего
        // изменения списка действий сообщаются родительской улице.
        public ActionRowViewModel(ActionRow model, UndoRedoManager undoManager, StreetFilterOptionsViewModel parent)
            : base(model, false, parent)
        {
            this.undoManager = undoManager;

            Actions = new ObservableCollection<ActionInFilterViewModel>();
            AddNewActionCommand = new RelayCommand<FilterActionTypes>(ExecuteAddNewAction);
            RemoveActionCommand = new RelayCommand<ActionInFilterViewModel>(RemoveAction);

            SetModel(model);

            Actions.CollectionChanged += OnCollectionChanged;
        }
    }
}
