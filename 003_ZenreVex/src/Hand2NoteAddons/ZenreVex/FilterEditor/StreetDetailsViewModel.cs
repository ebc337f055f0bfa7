/*
 * Edits the player-count and pot ranges of a StreetDetails model through two RangeViewModel
 * wrappers. SetModel builds the wrappers and hooks their PropertyChanged so every edit reruns
 * UpdateIsDefault. GetModel copies the edited ranges back into a model. UpdateIsDefault compares
 * the ranges with those of a freshly constructed StreetDetails and updates IsDefault.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using System;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.FilterEditor
{
    public partial class StreetDetailsViewModel : ViewModelBase<StreetDetails>
    {
        public event Action IsDefaultChanged;

        public override void SetModel(StreetDetails model)
        {
            // Player count uses the span 2 to 10 with no open right end, while the pot uses zero
            // to infinity.
            InitialPlayersCountRange = new RangeViewModel(model.InitialPlayersCountRange, new Range(2, 10));
            InitialPlayersCountRange.IsRightInfinityPossible = false;
            InitialPotRange = new RangeViewModel(model.InitialPotRange, Range.ZeroToInf);

            // These subscriptions are what keep IsDefault in step with edits to either range.
            InitialPlayersCountRange.PropertyChanged += (a, b) => UpdateIsDefault();
            InitialPotRange.PropertyChanged += (a, b) => UpdateIsDefault();
        }

        public override StreetDetails GetModel(StreetDetails model)
        {
            // Only the two ranges are overwritten on the passed model, and that same instance is
            // returned, so its other fields stay as they were.
            model.InitialPlayersCountRange = InitialPlayersCountRange.GetModel();
            model.InitialPotRange = InitialPotRange.GetModel();
            return model;
        }

        public Streets Street { get; set; }

        RangeViewModel initialPlayersCountRange;

        public RangeViewModel InitialPlayersCountRange
        {
            get
            {
                return initialPlayersCountRange;
            }
            set
            {
                initialPlayersCountRange = value;
                base.RaisePropertyChanged("InitialPlayersCountRange");
            }
        }

        RangeViewModel initialPotRange;

        public RangeViewModel InitialPotRange
        {
            get
            {
                return initialPotRange;
            }
            set
            {
                initialPotRange = value;
                base.RaisePropertyChanged("InitialPotRange");
            }
        }

        bool isDefault;


        public bool IsDefault
        {
            get
            {
                return isDefault;
            }
            set
            {
                bool changed = isDefault != value;
                isDefault = value;
                // IsDefaultChanged fires only on a real flip, such as false to true, while
                // PropertyChanged is raised on every set.
                if (changed) IsDefaultChanged?.Invoke();
                this.RaisePropertyChanged("IsDefault");
            }
        }

        public void UpdateIsDefault()
        {
            // A new StreetDetails supplies the default ranges, and both ranges must match them by
            // Equals.
            bool value = InitialPotRange.GetModel().Equals(new StreetDetails().InitialPotRange)
                && InitialPlayersCountRange.GetModel().Equals(new StreetDetails().InitialPlayersCountRange);

            // The guard skips the setter for an unchanged result, so no PropertyChanged is raised.
            if (value != IsDefault)
            {
                IsDefault = value;
            }
        }
    }
}
