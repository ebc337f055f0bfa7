using System.Collections.ObjectModel;

namespace ZenreVex.FilterEditor
{
    public partial class PreflopRangeDialogViewModel
    {
        /// <summary>The preflop range editor: a cell for each of the 169 hands of the range given.</summary>
        public PreflopRangeDialogViewModel(bool[] model, object parent = null)
            : base(model, false, parent)
        {
            Cells = new ObservableCollection<PreflopRangeCellViewModel>();
            InitCommands();
            SetModel(model);
        }
    }
}
