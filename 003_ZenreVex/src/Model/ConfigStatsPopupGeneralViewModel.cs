/*
 * Edits the stats popup settings. SetModel copies the four saved values into properties that raise
 * change notifications, and GetModel writes those four values back into the model it is given and
 * returns it. Each setter raises its notification even when the new value equals the old one.
 */
using ZenreVex.Common;
using Common;

namespace ZenreVex.Config
{
	public class ConfigStatsPopupGeneralViewModel : ConfigViewModelBase<ConfigStatsPopupGeneral>
	{
		bool openAssignedPopupOnMouseClick = false;
		int statsPopupOnHoverDelayInPopup = 0;
		int statsPopupOnHoverDelayInHud = 0;
		bool hideDefaultPopupIfAssigned = false;
		/// <summary>
		/// CloseOnLeftClick is neither loaded by SetModel nor saved by GetModel. It starts false in
		/// every new view model and is lost when the model is saved.
		/// </summary>
		bool closeOnLeftClick = false;

		public ConfigStatsPopupGeneralViewModel(ConfigStatsPopupGeneral model, bool setModel = true, object parent = null)
			: base(model, setModel, parent)
		{

		}

		public override void SetModel(ConfigStatsPopupGeneral model)
		{
			OpenAssignedPopupOnMouseClick = model.OpenAssignedPopupOnMouseClick;
			// The order of these assignments does not matter, because each property only stores
			// its value and raises a notification.
			StatsPopupOnHoverDelayInHud = model.StatsPopupOnHoverDelayInHud;
			StatsPopupOnHoverDelayInPopup = model.StatsPopupOnHoverDelayInPopup;
			HideDefaultPopupIfAssigned = model.HideDefaultPopupIfAssigned;
		}

		public override ConfigStatsPopupGeneral GetModel(ConfigStatsPopupGeneral model)
		{
			model.OpenAssignedPopupOnMouseClick = OpenAssignedPopupOnMouseClick;
			model.StatsPopupOnHoverDelayInHud = StatsPopupOnHoverDelayInHud;
			model.StatsPopupOnHoverDelayInPopup = StatsPopupOnHoverDelayInPopup;
			model.HideDefaultPopupIfAssigned = HideDefaultPopupIfAssigned;
			return model;
		}

		public bool OpenAssignedPopupOnMouseClick
		{
			get { return openAssignedPopupOnMouseClick; }
			set
			{
				openAssignedPopupOnMouseClick = value;
				RaisePropertyChanged(nameof(OpenAssignedPopupOnMouseClick));
			}
		}

		/// <summary>
		/// Once saved, ConfigStatsPopupGeneral.HoverDelay returns this value when isHud is false.
		/// </summary>
		public int StatsPopupOnHoverDelayInPopup
		{
			get { return statsPopupOnHoverDelayInPopup; }
			set
			{
				statsPopupOnHoverDelayInPopup = value;
				RaisePropertyChanged(nameof(StatsPopupOnHoverDelayInPopup));
			}
		}

		/// <summary>
		/// Once saved, HoverDelay returns this value when isHud is true.
		/// </summary>
		public int StatsPopupOnHoverDelayInHud
		{
			get { return statsPopupOnHoverDelayInHud; }
			set
			{
				statsPopupOnHoverDelayInHud = value;
				RaisePropertyChanged(nameof(StatsPopupOnHoverDelayInHud));
			}
		}

		public bool HideDefaultPopupIfAssigned
		{
			get { return hideDefaultPopupIfAssigned; }
			set
			{
				hideDefaultPopupIfAssigned = value;
				RaisePropertyChanged(nameof(HideDefaultPopupIfAssigned));
			}
		}

		public bool CloseOnLeftClick
		{
			get { return closeOnLeftClick; }
			set
			{
				closeOnLeftClick = value;
				RaisePropertyChanged(nameof(CloseOnLeftClick));
			}
		}
	}
}
