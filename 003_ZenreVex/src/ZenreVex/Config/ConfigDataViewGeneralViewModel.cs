/*
 * Wraps a ConfigDataViewGeneral settings object for binding: SetModel copies the model's values
 * into properties whose setters raise a change notification, and GetModel writes the edited values
 * back into a given model and returns it. The colour setting is held as a ColorPickerViewModel
 * built from the model's value, and it is turned back into a colour through that picker's
 * SelectedColor. Each assignment goes through a setter, including those made by SetModel, so each
 * one notifies listeners.
 */
using ZenreVex.Common;

namespace ZenreVex.Config
{
    public class ConfigDataViewGeneralViewModel : ConfigViewModelBase<ConfigDataViewGeneral>
    {
        #region HudStatStyle

        /// <summary>
        /// Backing fields for the bound properties below; each is read and written only through its
        /// property, which is what makes changes visible to listeners.
        /// </summary>
        private double _maxValueToDisplayOneDecimal;
        private bool _displayDecimalOnlyForNonStandartStats;
        private bool _display99InsteadOf100;

        private double _oppsFontSize;
        private ColorPickerViewModel _oppsForegroundBrush;
        private int _maxOppsToShowOpps;
        private double _statOpacityInCaseOfSmallSample;
        private int _maxOppsToEnableStatOpacity;
        private bool _isOpportunitiesInScopes;

		#endregion

	    /// <summary>
	    /// Adds no work of its own; model, setModel and parent go unchanged to ConfigViewModelBase.
	    /// </summary>
	    public ConfigDataViewGeneralViewModel(ConfigDataViewGeneral model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
		}

        #region Model Setter & Getter

        /// <summary>
        /// Copies each model value into its property, so every assignment raises its own change
        /// notification. A fresh ColorPickerViewModel replaces the previous one on each call, so
        /// anything holding the old picker instance, rather than going through the property, stops
        /// tracking edits.
        /// </summary>
        public override void SetModel(ConfigDataViewGeneral model)
		{
			StatOpacityInCaseOfSmallSample = model.StatOpacityInCaseOfSmallSample;
            IsOpportunitiesInScopes = model.IsOpportunitiesInScopes;
			MaxOppsToEnableStatOpacity = model.MaxOppsToEnableStatOpacity;
			Display99InsteadOf100 = model.Display99InsteadOf100;
            OppsFontSize = model.OppsFontSize;
			OppsForegroundBrush = new ColorPickerViewModel(model.OppsForegroundBrush);
			MaxOppsToShowOpps = model.MaxOppsToShowOpps;
			MaxValueToDisplayOneDecimal = model.MaxValueToDisplayOneDecimal;
		}

        /// <summary>
        /// Overwrites the fields of the caller's model in place and returns that same instance.
        /// OppsForegroundBrush must already be assigned, for example by SetModel; if it is null,
        /// reading SelectedColor throws a NullReferenceException.
        /// </summary>
        public override ConfigDataViewGeneral GetModel(ConfigDataViewGeneral model)
        {
        	model.MaxValueToDisplayOneDecimal = MaxValueToDisplayOneDecimal;

            model.Display99InsteadOf100 = Display99InsteadOf100;
            model.OppsFontSize = OppsFontSize;
			model.OppsForegroundBrush = OppsForegroundBrush.SelectedColor;
			model.MaxOppsToShowOpps = MaxOppsToShowOpps;
			model.StatOpacityInCaseOfSmallSample = StatOpacityInCaseOfSmallSample;
			model.MaxOppsToEnableStatOpacity = MaxOppsToEnableStatOpacity;
            model.IsOpportunitiesInScopes = IsOpportunitiesInScopes;

            return model;
        }
		#endregion

		#region Main Props

		public double MaxValueToDisplayOneDecimal
		{
			get => _maxValueToDisplayOneDecimal;
			// The setter stores the value and raises the notification every time, with no equality
			// check, so assigning the value it already holds still notifies listeners; the other
			// setters in this class behave the same way.
			set
			{
				_maxValueToDisplayOneDecimal = value;
				RaisePropertyChanged(nameof(MaxValueToDisplayOneDecimal));
			}
		}

		public bool DisplayDecimalOnlyForNonStandartStats
		{
			get => _displayDecimalOnlyForNonStandartStats;
			set
			{
				_displayDecimalOnlyForNonStandartStats = value;
				RaisePropertyChanged(nameof(DisplayDecimalOnlyForNonStandartStats));
			}
		}

		public bool Display99InsteadOf100
        {
            get => _display99InsteadOf100;
            set
            {
                _display99InsteadOf100 = value;
                RaisePropertyChanged(nameof(Display99InsteadOf100));
            }
        }

        public double OppsFontSize
        {
            get => _oppsFontSize;
            set
            {
                _oppsFontSize = value;
                RaisePropertyChanged(nameof(OppsFontSize));
            }
        }

        public ColorPickerViewModel OppsForegroundBrush
        {
            get => _oppsForegroundBrush;
            set
            {
                _oppsForegroundBrush = value;
                RaisePropertyChanged(nameof(OppsForegroundBrush));
            }
        }

        public int MaxOppsToShowOpps
        {
            get => _maxOppsToShowOpps;
            set
            {
                _maxOppsToShowOpps = value;
                RaisePropertyChanged(nameof(MaxOppsToShowOpps));
            }
        }

        public double StatOpacityInCaseOfSmallSample
        {
            get => _statOpacityInCaseOfSmallSample;
            set
            {
                _statOpacityInCaseOfSmallSample = value;
                RaisePropertyChanged(nameof(StatOpacityInCaseOfSmallSample));
            }
        }

        public int MaxOppsToEnableStatOpacity
        {
            get => _maxOppsToEnableStatOpacity;
            set
            {
                _maxOppsToEnableStatOpacity = value;
                RaisePropertyChanged(nameof(MaxOppsToEnableStatOpacity));
            }
        }

        public bool IsOpportunitiesInScopes
        {
            get => _isOpportunitiesInScopes;
            set
            {
                _isOpportunitiesInScopes = value;
                RaisePropertyChanged(nameof(IsOpportunitiesInScopes));
            }
        }
        #endregion
    }
}
