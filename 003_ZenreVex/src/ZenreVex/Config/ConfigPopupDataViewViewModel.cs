/*
 * Binding layer for ConfigPopupDataView: SetModel copies its three fields into properties that
 * raise change notifications, and GetModel copies them back into a supplied model and returns that
 * same instance.
 */
namespace ZenreVex.Config
{
	public class ConfigPopupDataViewViewModel : ConfigViewModelBase<ConfigPopupDataView>
	{
		bool _showAutoVsHero;
		int _minOppsToShowAutoVsHero;
		int _minOppsToSubstituteByAutoVsHero;

		public ConfigPopupDataViewViewModel(ConfigPopupDataView model, bool setModel = true, object parent = null)
			: base(model, setModel, parent)
		{

		}
		/// <summary>
		/// Assigns through the properties, so three change notifications fire, one per setting, in
		/// the order written.
		/// </summary>
		public override void SetModel(ConfigPopupDataView model)
		{
			ShowAutoVsHero = model.ShowAutoVsHero;
			MinOppsToShowAutoVsHero = model.MinOppsToShowAutoVsHero;
			MinOppsToSubstituteByAutoVsHero = model.MinOppsToSubstituteByAutoVsHero;
		}

		/// <summary>
		/// Overwrites the passed model in place, so the caller gets back the same object it passed
		/// in.
		/// </summary>
		public override ConfigPopupDataView GetModel(ConfigPopupDataView model)
		{
			model.ShowAutoVsHero = ShowAutoVsHero;
			model.MinOppsToShowAutoVsHero = MinOppsToShowAutoVsHero;
			model.MinOppsToSubstituteByAutoVsHero = MinOppsToSubstituteByAutoVsHero;

			return model;
		}

		#region Properties
		public bool ShowAutoVsHero
		{
			get => _showAutoVsHero;
			// Notifies on every assignment, even when the value is unchanged.
			set
			{
				_showAutoVsHero = value;
				RaisePropertyChanged(nameof(ShowAutoVsHero));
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
		#endregion
	}
}
