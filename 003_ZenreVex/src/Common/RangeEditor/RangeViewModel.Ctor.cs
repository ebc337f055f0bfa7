using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.Common
{
    public partial class RangeViewModel
    {
        public RangeViewModel(Range model, IRangeChangedObserver changedObserver, UndoRedoManager managerModelRangeVm = null)
            : this(model, null, changedObserver, managerModelRangeVm)
        {
        }

        public RangeViewModel(Range model, Range defaultValue = null, IRangeChangedObserver changedObserver = null, UndoRedoManager managerModelRangeVm = null)
            : base(model)
        {
            this.changedObserver = changedObserver;
            this.managerModelRangeVm = managerModelRangeVm;

            DefaultValue = defaultValue ?? Range.ZeroToInfInstance;
            isDefault = Equals(DefaultValue);
            isRightInfinityPossible = true;
            isLeftInfinityPossible = true;

            SetRightInfinityCommand = new RelayCommand(SetRightToInfinity, CanSetRightToInfinity);
            SetLeftInfinityCommand = new RelayCommand(SetLeftToInfinity, CanSetLeftToInfinity);

            PropertyChanged += OnPropertyChanged;
        }
    }
}
