/*
 * Bindable view model over ConfigHudDataView: SetModel copies the model's fields into notifying
 * properties, and GetModel writes them back into a supplied instance, which it then returns. Each
 * property setter stores its value and raises a change notification unconditionally.
 */
namespace ZenreVex.Config
{
	public class ConfigHudDataViewViewModel : ConfigViewModelBase<ConfigHudDataView>
    {
		#region HudStatDataView
		bool _showOpportunities;
        int _verticalOffsetBetweenStats;
        int _horizontalOffsetBetweenStats;

		int _minOppsToShowAutoVsHero;
		int _minOppsToSubstituteByAutoVsHero;
		bool _showAutoVsHero;

		#endregion

		/// <summary>
		/// Does nothing beyond passing model, setModel and parent to ConfigViewModelBase.
		/// </summary>
		public ConfigHudDataViewViewModel(ConfigHudDataView model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
		}

		#region Model Setter & Getter
		/// <summary>
		/// Copies four model fields into properties; each assignment goes through a setter and so
		/// raises one notification per property, four in total.
		/// </summary>
		public override void SetModel(ConfigHudDataView model)
        {
            ShowOpportunities = model.ShowOpportunities;
			MinOppsToSubstituteByAutoVsHero = model.MinOppsToSubstituteByAutoVsHero;
            ShowAutoVsHero = model.ShowAutoVsHero;
			MinOppsToShowAutoVsHero = model.MinOppsToShowAutoVsHero;
        }

        /// <summary>
        /// Changes the caller's model in place rather than creating a new one, and returns that
        /// same instance; any model field not assigned here keeps the value the model already held.
        /// </summary>
        public override ConfigHudDataView GetModel(ConfigHudDataView model)
        {
			model.ShowOpportunities = ShowOpportunities;
			model.MinOppsToShowAutoVsHero = MinOppsToShowAutoVsHero;
			model.MinOppsToSubstituteByAutoVsHero = MinOppsToSubstituteByAutoVsHero;
            model.ShowAutoVsHero = ShowAutoVsHero;

            return model;
        }
		#endregion

		#region Main Props
		public bool ShowOpportunities
        {
            get => _showOpportunities;
            // Like every setter in this class, stores the value and notifies listeners even when
            // it equals the current one.
            set
            {
                _showOpportunities = value;
                RaisePropertyChanged(nameof(ShowOpportunities));
            }
        }

        public int VerticalOffsetBetweenStats
        {
            get => _verticalOffsetBetweenStats;
            set
            {
                _verticalOffsetBetweenStats = value;
                RaisePropertyChanged(nameof(VerticalOffsetBetweenStats));
            }
        }

        public int HorizontalOffsetBetweenStats
        {
            get => _horizontalOffsetBetweenStats;
            set
            {
                _horizontalOffsetBetweenStats = value;
                RaisePropertyChanged(nameof(HorizontalOffsetBetweenStats));
            }
        }

        public int MinOppsToShowAutoVsHero
        {
            get => _minOppsToShowAutoVsHero;
            set
            {
                _minOppsToShowAutoVsHero = value;
                RaisePropertyChanged(nameof(MinOppsToShowAutoVsHero));
            }
        }

		public int MinOppsToSubstituteByAutoVsHero
        {
            get => _minOppsToSubstituteByAutoVsHero;
            set
            {
                _minOppsToSubstituteByAutoVsHero = value;
                RaisePropertyChanged(nameof(MinOppsToSubstituteByAutoVsHero));
            }
        }

        public bool ShowAutoVsHero
        {
            get => _showAutoVsHero;
            set
            {
                _showAutoVsHero = value;
                RaisePropertyChanged(nameof(ShowAutoVsHero));
            }
        }
		#endregion
	}
}
