using System.Collections.ObjectModel;
using Common;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class MultiEntitySelectionDialogViewModel<T>
    {
        /// <summary>
        /// The editor's choice of a profile among the repository's: created, cloned and deleted by the program's
        /// factory of T. The editor sets the first selection before it listens to SelectedItemChanged.
        /// </summary>
        public MultiEntitySelectionDialogViewModel()
        {
            factory = Workflow.Get<FactoryWithDialogs<T>>();
            AvailableItems = new ObservableCollection<T>(Workflow.Get<Repository<T>>().ListObjects);
            SelectedItemChanged = delegate { };
            RegisterCommands();
        }
    }
}
