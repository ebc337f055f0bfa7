using System.Collections.ObjectModel;

using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class AddTableDialogViewModel
    {
        /// <summary>
        /// The dialog that adds a table to the editor: a size picked on the grid, or one of the last sizes added (the
        /// first and the second previous one, so two are kept), saved in the editor's config.
        /// </summary>
        public AddTableDialogViewModel(IAddTable addTable)
        {
            mAddTable = addTable;
            mLastTableSizesLimit = 2;
            LastTableSizes = new ObservableCollection<TableSize>(ConfigPopupHudEditor.I.LastAddedTableSizes);
            TableSizeDialog = new TableSizeSelectionGridViewModel();
            TableSizeDialog.UserSelectedTableSize += OnTableSizeSelected;
            AddLastTableSizeCommand = new global::Common.RelayCommand<TableSize>(OnAddLastTableSize);
            AddFirstPreviousTableCommand = new global::Common.RelayCommand(() => OnAddLastTableSize(LastTableSizes[0]), () => LastTableSizes.Count > 0);
            AddSecondPreviousTableCommand = new global::Common.RelayCommand(() => OnAddLastTableSize(LastTableSizes[1]), () => LastTableSizes.Count > 1);
        }
    }
}
