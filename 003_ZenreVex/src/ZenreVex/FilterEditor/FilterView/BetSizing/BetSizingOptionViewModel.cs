/*
 * Two-way adapter between a BetSizingOption model and bindable properties for one bet-sizing row.
 * SetModel copies the model's fields into properties and wraps both range fields in new
 * RangeViewModel objects; GetModel writes the values back into the model passed in and returns it.
 * InBB, InM, ToPot and ToPrevAction behave as an exclusive group: switching one on clears the
 * other three. The valuesInitialized flag turns that rule off while SetModel loads, so a stored
 * model's flags arrive unchanged.
 */
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.FilterEditor
{
    public partial class BetSizingOptionViewModel : global::Common.ViewModelBase<BetSizingOption>
    {
        /// <summary>
        /// True only while SetModel is copying values; during that time the four unit setters skip
        /// clearing their siblings.
        /// </summary>
        private bool valuesInitialized;

        public BetSizingOptionViewModel() : base(null)
        {

        }

        public override void SetModel(BetSizingOption model)
        {
            // Set before any assignment: a model with InBB and ToPot both true would otherwise
            // lose InBB when the later ToPot setter ran.
            valuesInitialized = true;

            Description = model.Description;
            ActionType = model.ActionType;
            HandStage = model.HandStage;
            // Each load creates new range view models and replaces any earlier instances,
            // announcing the change through the property notifications.
            AmountToXRange = new RangeViewModel(model.AmountRange, null, null);
            EffStacksizeToXRange = new RangeViewModel(model.StacksizeToXRange, null, null);

            IsAllin = model.IsAllin;
            IsNotAllin = model.NotAllin;
            InBB = model.InBB;
            InM = model.InM;
            ToPot = model.ToPot;
            ToPrevAction = model.ToPrevAction;
            // Cleared only after all flags are loaded. If an assignment above throws, it stays
            // true and the unit exclusivity stays off.
            valuesInitialized = false;
        }

        /// <summary>
        /// Mutates and returns the same instance. The range view models must exist, so SetModel has
        /// to run first or the GetModel calls on them fail.
        /// </summary>
        public override BetSizingOption GetModel(BetSizingOption model)
        {
            model.Description = Description;
            model.ActionType = ActionType;
            model.HandStage = HandStage;
            model.AmountRange = AmountToXRange.GetModel();
            model.StacksizeToXRange = EffStacksizeToXRange.GetModel();
            model.IsAllin = IsAllin;
            model.NotAllin = IsNotAllin;
            model.InBB = InBB;
            model.InM = InM;
            model.ToPot = ToPot;
            model.ToPrevAction = ToPrevAction;

            return model;
        }

        public System.Collections.Generic.List<ActionTypes> AvailableActionTypes { get; set; }
        public System.Collections.Generic.List<HandStage> AvailableHandStages { get; set; }

        private string description;

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                RaisePropertyChanged("Description");
            }
        }

        private ActionTypes actionType;

        public ActionTypes ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                RaisePropertyChanged("ActionType");
            }
        }

        private HandStage handStage;

        public HandStage HandStage
        {
            get { return handStage; }
            set
            {
                handStage = value;
                RaisePropertyChanged("HandStage");
            }
        }

        private RangeViewModel amountToXRange;

        public RangeViewModel AmountToXRange
        {
            get { return amountToXRange; }
            set
            {
                amountToXRange = value;
                RaisePropertyChanged("AmountToXRange");
            }
        }

        private RangeViewModel effStacksizeToXRange;

        public RangeViewModel EffStacksizeToXRange
        {
            get { return effStacksizeToXRange; }
            set
            {
                effStacksizeToXRange = value;
                RaisePropertyChanged("EffStacksizeToXRange");
            }
        }

        private bool isAllin;

        public bool IsAllin
        {
            get { return isAllin; }
            set
            {
                isAllin = value;
                RaisePropertyChanged("IsAllin");
            }
        }

        private bool isNotAllin;

        public bool IsNotAllin
        {
            get { return isNotAllin; }
            set
            {
                isNotAllin = value;
                RaisePropertyChanged("IsNotAllin");
            }
        }

        private bool toPot;

        public bool ToPot
        {
            get { return toPot; }
            set
            {
                toPot = value;
                RaisePropertyChanged("ToPot");
                // Only switching a unit on clears the others, so all four may be off at once.
                // Example: with InBB true, setting ToPot true sets InBB, InM and ToPrevAction to
                // false. Those setters receive false, so they clear nothing further and the calls
                // do not loop.
                if (!valuesInitialized && value)
                {
                    InBB = false;
                    InM = false;
                    ToPrevAction = false;
                }
            }
        }

        private bool inM;

        public bool InM
        {
            get { return inM; }
            set
            {
                inM = value;
                RaisePropertyChanged("InM");
                // Same exclusivity as ToPot: turning InM on clears InBB, ToPot and ToPrevAction.
                if (!valuesInitialized && value)
                {
                    InBB = false;
                    ToPot = false;
                    ToPrevAction = false;
                }
            }
        }

        private bool inBB;

        public bool InBB
        {
            get { return inBB; }
            set
            {
                inBB = value;
                RaisePropertyChanged("InBB");
                // Turning InBB on clears InM, ToPot and ToPrevAction; turning it off changes
                // nothing else.
                if (!valuesInitialized && value)
                {
                    InM = false;
                    ToPot = false;
                    ToPrevAction = false;
                }
            }
        }

        private bool toPrevAction;

        public bool ToPrevAction
        {
            get { return toPrevAction; }
            set
            {
                toPrevAction = value;
                RaisePropertyChanged("ToPrevAction");
                // Turning ToPrevAction on clears the other three unit flags.
                if (!valuesInitialized && value)
                {
                    InBB = false;
                    ToPot = false;
                    InM = false;
                }
            }
        }
    }
}
