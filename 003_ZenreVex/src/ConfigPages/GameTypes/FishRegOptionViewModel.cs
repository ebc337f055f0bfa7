/*
 * Edits a FishRegOption. SetModel copies its four ranges into RangeViewModel wrappers and its two
 * hand-count thresholds into properties. GetModel writes them back onto the given model and
 * returns it. Every setter raises PropertyChanged with its own name so bound controls refresh, and
 * because SetModel assigns through the setters, loading a model refreshes the whole view.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    public class FishRegOptionViewModel : ViewModelBase<FishRegOption>
    {
        private RangeViewModel vpipRange;
        private RangeViewModel pfrRange;
        private RangeViewModel vpipPfrDifference;
        private RangeViewModel limpRange;
        private int minHandsCount;
        private int minHandsCountToBeReg;

        public FishRegOptionViewModel(FishRegOption model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {}

        public override void SetModel(FishRegOption model)
        { 
            // Each range gets a new wrapper with IsRightInfinityPossible set to false on all four,
            // so any wrappers from an earlier SetModel are replaced, not updated.
            this.VpipRange = new RangeViewModel(model.VpipRange) { IsRightInfinityPossible = false };
            this.PfrRange = new RangeViewModel(model.PfrRange) { IsRightInfinityPossible = false };
            this.VpipPfrDifference = new RangeViewModel(model.VpipPfrDifference) { IsRightInfinityPossible = false };
            this.LimpRange = new RangeViewModel(model.LimpRange) { IsRightInfinityPossible = false };
            this.MinHandsCount = model.MinHandsCount;
            this.MinHandsCountToBeReg = model.MinHandsCountToBeReg;
        }

        public override FishRegOption GetModel(FishRegOption model)
        {
            // Ranges come from each wrapper's GetModel rather than the original objects, so the
            // values edited in the range controls are what gets stored.
            model.VpipRange = this.VpipRange.GetModel();
            model.PfrRange = this.PfrRange.GetModel();
            model.VpipPfrDifference = this.VpipPfrDifference.GetModel();
            model.LimpRange = this.LimpRange.GetModel();            
            // The hand counts are copied as plain ints with no check, so any value, zero or
            // negative included, goes into the model unchanged.
            model.MinHandsCount = this.MinHandsCount;
            model.MinHandsCountToBeReg = this.MinHandsCountToBeReg;
            return model;
        }

        public RangeViewModel VpipRange
        {
            get { return this.vpipRange; }
            set
            {
                this.vpipRange = value;
                this.RaisePropertyChanged("VpipRange");
            }
        }
        public RangeViewModel PfrRange
        {
            get { return this.pfrRange; }
            set
            {
                this.pfrRange = value;
                this.RaisePropertyChanged("PfrRange");
            }
        }
        public RangeViewModel VpipPfrDifference
        {
            get { return this.vpipPfrDifference; }
            set
            {
                this.vpipPfrDifference = value;
                this.RaisePropertyChanged("VpipPfrDifference");
            }
        }
        public RangeViewModel LimpRange
        {
            get { return this.limpRange; }
            set
            {
                this.limpRange = value;
                this.RaisePropertyChanged("LimpRange");
            }
        }

        /// <summary>
        /// Bound value for the model's MinHandsCount; it reaches the model only when GetModel runs.
        /// </summary>
        public int MinHandsCount
        {
            get { return this.minHandsCount; }
            set
            {
                this.minHandsCount = value;
                this.RaisePropertyChanged("MinHandsCount");
            }
        }

        public int MinHandsCountToBeReg
        {
            get { return this.minHandsCountToBeReg; }
            set
            {
                this.minHandsCountToBeReg = value;
                this.RaisePropertyChanged("MinHandsCountToBeReg");
            }
        }

    }
}
