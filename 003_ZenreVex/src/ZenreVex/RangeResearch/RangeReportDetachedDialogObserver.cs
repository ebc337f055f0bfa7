/*
 * When the profile is switched inside a detached range report popup, this observer closes that
 * popup, reopens it through the owning view model with the chosen profile, and saves the profile
 * id to ConfigRangeResearch.
 */
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Model;

namespace ZenreVex.RangeResearch
{
	public class RangeReportDetachedSwitchDialogObserver : Common.ISwitchProfileDialogObserver
	{
		public RangeReportResultViewModel RangeReportResultViewModel;

		public Window PopupWindow;

		public void OnProfileSwitched(GameTypeOption gameType, int profileId)
		{
			PopupWindow?.Close();

			this.RangeReportResultViewModel.OpenPopupDetached(this.RangeReportResultViewModel.StatisticsViewContext.Do(x =>
			x.PopupProfile = profileId.GetEntity<PopupProfile>()));

			ConfigRangeResearch.I.ReportPopupProfileId = profileId;
			ConfigRangeResearch.I.Save();
		}

		public void OnGameTypeSwitched(GameTypeOption gameType, int profileId)
		{
		}

	}
}
