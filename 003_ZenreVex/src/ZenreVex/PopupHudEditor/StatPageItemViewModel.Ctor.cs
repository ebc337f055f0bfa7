using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatPageItemViewModel
    {
        /// <summary>
        /// An item placed on a stat page: its bounds, display options and border, around the content view model.
        /// </summary>
        public StatPageItemViewModel(StatPageItem model, ViewModelBase content, UndoRedoManager undoRedoManager, object parent)
            : base(model, false, parent)
        {
            UndoRedoManager = undoRedoManager;
            SetModel(model);
            Content = content;
            CopyPageItemCommand = new RelayCommand(CopyToBuffer);
        }
    }
}
