/*
 * Holds editable copies of four win graph display flags and an amount unit, loaded from a
 * WinGraphOptions model by SetModel and written back by GetModel. Each of these five setters
 * stores the value and then calls RaisePropertyChanged with the property's name, even when the
 * value has not changed.
 */
using Common;
using System.Collections.Generic;


namespace ZenreVex.DataView
{
    public partial class WinGraphOptionsViewModel : ViewModelBase<WinGraphOptions>
    {
        private List<AmountUnits> possibleAmountUnits;
        private bool isNetWonShown;
        private bool isWonWithoutSdShown;
        private bool isWonAtSdShown;
        private bool isAllinEvShown;
        private AmountUnits amountUnits;

        /// <summary>
        /// Assigns through the property setters rather than the fields, so loading a model raises a
        /// change notice for each of the five values. PossibleAmountUnits is left as it was.
        /// </summary>
        public override void SetModel(WinGraphOptions model)
        {
            IsNetWonShown = model.IsNetWonShown;
            IsWonWithoutSdShown = model.IsWonWithoutSdShown;
            IsWonAtSdShown = model.IsWonAtSdShown;
            IsAllinEvShown = model.IsAllinEvShown;
            AmountUnits = model.AmountUnits;
        }

        /// <summary>
        /// Writes the five values onto the instance passed in and returns that same instance, not a
        /// new one.
        /// </summary>
        public override WinGraphOptions GetModel(WinGraphOptions model)
        {
            model.IsNetWonShown = IsNetWonShown;
            model.IsWonWithoutSdShown = IsWonWithoutSdShown;
            model.IsWonAtSdShown = IsWonAtSdShown;
            model.IsAllinEvShown = IsAllinEvShown;
            model.AmountUnits = AmountUnits;
            return model;
        }

        /// <summary>
        /// Unlike the other properties, assigning this list raises no change notice, and it stays
        /// null until something sets it.
        /// </summary>
        public List<AmountUnits> PossibleAmountUnits
        {
            get { return possibleAmountUnits; }
            set { possibleAmountUnits = value; }
        }

        /// <summary>
        /// Initialized to false and has no setter, so nothing in this class changes it.
        /// </summary>
        public bool IsTourneyGraphOptions { get; } = false;

        public bool IsNetWonShown
        {
            get { return isNetWonShown; }
            set
            {
                isNetWonShown = value;
                // The string has to match the property name exactly, so renaming the property
                // means updating this literal too.
                RaisePropertyChanged("IsNetWonShown");
            }
        }
        public bool IsWonWithoutSdShown
        {
            get { return isWonWithoutSdShown; }
            set
            {
                isWonWithoutSdShown = value;
                RaisePropertyChanged("IsWonWithoutSdShown");
            }
        }
        public bool IsWonAtSdShown
        {
            get { return isWonAtSdShown; }
            set
            {
                isWonAtSdShown = value;
                RaisePropertyChanged("IsWonAtSdShown");
            }
        }
        public bool IsAllinEvShown
        {
            get { return isAllinEvShown; }
            set
            {
                isAllinEvShown = value;
                RaisePropertyChanged("IsAllinEvShown");
            }
        }
        public AmountUnits AmountUnits
        {
            get { return amountUnits; }
            set
            {
                amountUnits = value;
                RaisePropertyChanged("AmountUnits");
            }
        }

    }
}
