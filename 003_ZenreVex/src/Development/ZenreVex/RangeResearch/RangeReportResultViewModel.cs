/*
 * View model for one range research report result that loads its statistics the first time the
 * item is selected and gives them, with a popup context, to the statistics view. Selecting the
 * item calls LoadIfNotLoaded, which runs LoadAsync. LoadAsync uses stat data already held by
 * Result or fetches it on a worker thread, then builds the view context and view data. Detach
 * opens the same data in a separate topmost popup window, wired to a
 * RangeReportDetachedSwitchDialogObserver so that a profile switch there reopens that popup.
 * Profile switches in both places save the chosen profile id to ConfigRangeResearch, and LoadAsync
 * tries that id first.
 */
using ZenreVex.Common;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Model;

namespace ZenreVex.RangeResearch
{
	public partial class RangeReportResultViewModel : ObservableObject, ISwitchProfileDialogObserver
	{
		public readonly RangeReportResult Result;

		private bool isLoading;
		public bool IsLoading
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return this.isLoading; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { this.isLoading = value; this.RaisePropertyChanged("IsLoading"); }
		}

		private bool isLoaded;
		public bool IsLoaded
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return this.isLoaded; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { this.isLoaded = value; this.RaisePropertyChanged("IsLoaded"); }
		}

		private bool isSelected;
		public bool IsSelected
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.isSelected; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Setting the same value again does nothing, so it raises no change notification
				// and starts no load.
				if(this.isSelected == value)
					return;

				this.isSelected = value;

				this.RaisePropertyChanged("IsSelected");

				// Only selecting starts a load; deselecting leaves loaded data in place.
				if(!value)
					return;

				LoadIfNotLoaded();
			}
		}


		private StatisticsViewData statisticsViewData;
		public StatisticsViewData StatisticsViewData
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return this.statisticsViewData; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { this.statisticsViewData = value; this.RaisePropertyChanged("StatisticsViewData"); }
		}

		private StatisticsViewContext statisticsViewContext;
		public StatisticsViewContext StatisticsViewContext
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return this.statisticsViewContext; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { this.statisticsViewContext = value; this.RaisePropertyChanged("StatisticsViewContext"); }
		}

		public ICommand DetachCommand
		{
			// A new command is built on each get, and CanDetach keeps it disabled until a popup
			// profile has been resolved.
			[MethodImpl(MethodImplOptions.NoInlining)] get { return new RelayCommand(Detach, CanDetach); }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private async void LoadIfNotLoaded()
		{
			// While a load is running, or after one has succeeded, later selections skip loading.
			if(!this.IsLoaded && !this.IsLoading)
			{
				try
				{
					await LoadAsync();
				}
				catch(Exception)
				{
					// IsLoaded is still false here, so the next selection tries the load again.
					this.IsLoading = false;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public async Task LoadAsync()
		{
			this.IsLoading = true;
			this.IsLoaded = false;

			// Data already carried by Result is reused, and the database service is called only
			// when it is absent.
			GameTypeStatData stat = this.Result.Data?.Data;

			if(stat == null)
			{
				RangeReportResultData data = await Task<RangeReportResultData>.Factory.StartNew(GetReportData);
				stat = data?.Data;
			}

			GameTypeOption gameType = ConfigGameTypes.I.GetGameType(this.Result.Header.Report.GameTypeOptionId);

			// The popup profile falls back from the saved report profile id, to the game type's
			// profile, to the first stored profile, and is null only if none of these resolves.
			this.StatisticsViewContext = new StatisticsViewContext
			{
				IsRangeResearchReport = true,
				IsAttachedRangeReseachReport = true,
				PopupProfile = ConfigRangeResearch.I.ReportPopupProfileId.GetEntity<PopupProfile>() ?? ConfigGameTypes.I.GetPopupProfileId(gameType.GameType).GetEntity<PopupProfile>()
															  ?? Workflow.Get<Repository<PopupProfile>>().ListObjects
															  .FirstOrDefault(),
				ISwitchProfileDialogObserver = this,
			};
			this.StatisticsViewData = new StatisticsViewData
			{
				GameTypeOption = gameType,
				GameTypeStatData = stat,
			};
			// IsLoaded is set before IsLoading is cleared, so the guard in LoadIfNotLoaded never
			// sees both flags false once loading has finished.
			this.IsLoaded = true;
			this.IsLoading = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Detach()
		{
			if(!this.IsLoaded)
				return;

			OpenPopupDetached(this.StatisticsViewContext);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OpenPopupDetached(StatisticsViewContext context)
		{
			RangeReportDetachedSwitchDialogObserver switchDialogObserver = new RangeReportDetachedSwitchDialogObserver
			{
				RangeReportResultViewModel = this
			};

			// The clone is marked as detached and sends profile switches to the detached observer,
			// so a switch made in the popup leaves this view model's attached context in place.
			MainPopupLogical logical = new MainPopupLogical(
				this.StatisticsViewData,
				this.StatisticsViewContext.Clone()
										  .Do(x => x.IsAttachedRangeReseachReport = false)
										  .Do(x => x.ISwitchProfileDialogObserver = switchDialogObserver),
				this.StatisticsViewContext.PopupProfile);

			PopupWindowLogical logicalPopup = new PopupWindowLogical(logical) { PinOnMoved = false };

			// ReSharper disable once AssignNullToNotNullAttribute
			Window popup = ((Window)logicalPopup.GetRootView()).ToForceGCOnClosed(GCHelper.CollectAndLog);

			// This is set only after the window exists, so the observer can close this popup
			// before it reopens it.
			switchDialogObserver.PopupWindow = popup;

			logicalPopup.RootView = popup;
			ManualTreeHelper.SetLogicalView(popup, logicalPopup);
			WindowPositionHelper.SetToOpenNearMouseToFitMonitor(popup, -50, -75);
			PopupHelper.SetIsMainPopup(popup, true);
			ManualPopupHelper.InitializePopup(popup, logicalPopup, logical, 0);
			popup.Topmost = true;
			popup.Show();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnProfileSwitched(GameTypeOption gameType, int profileId)
		{
			this.StatisticsViewContext = new StatisticsViewContext
			{
				IsRangeResearchReport = true,
				IsAttachedRangeReseachReport = true,
				PopupProfile = profileId.GetEntity<PopupProfile>(),
				ISwitchProfileDialogObserver = this,
			};

			// The saved id is the first choice LoadAsync uses when it picks the popup profile.
			ConfigRangeResearch.I.ReportPopupProfileId = profileId;
			ConfigRangeResearch.I.Save();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnGameTypeSwitched(GameTypeOption gameType, int profileId)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanDetach()
		{
			return this.StatisticsViewContext?.PopupProfile != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private RangeReportResultData GetReportData()
		{
			return Workflow.Get<IRangeResearchDbService>().GetReportData(this.Result.Header.Report.Id, this.Result.Header.Report.GameTypeOptionId, null);
		}
	}
}
