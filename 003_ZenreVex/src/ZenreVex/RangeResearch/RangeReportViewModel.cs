/*
 * Edits a saved range research report and drives building, rebuilding and viewing its results.
 * SetModel copies the stored report into bindable properties, fills defaults for game type, popup
 * profile and room, and reads any saved result header. GetModel writes the properties back,
 * turning the "none" placeholders (empty Guid, id 0, Rooms.Unrecognized) into stored defaults. The
 * build commands check the database and expression, save the model, run RangeReportBuilder with a
 * progress observer and cancellation token, save the result and publish it through Result. The
 * handlers at the end refresh combobox lists when config or repositories change, and save the
 * model again after edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.Properties;

namespace ZenreVex.RangeResearch
{
	public partial class RangeReportViewModel : MultiEntityViewModel<RangeReport>, IReportLoadingObserver
	{
		/// <summary>
		/// Resolved once when the object is created and used only by SetModel to read the header;
		/// the other methods look up IRangeResearchDbService through Workflow on each call.
		/// </summary>
		private readonly IRangeResearchDbService rangeResearchDbService = Workflow.Get<IRangeResearchDbService>();
		private List<Rooms> availableRooms;
		/// <summary>
		/// True only while BuildReportAsync saves the finished result, so CanStop turns the stop
		/// command off during saving.
		/// </summary>
		private bool isDisposing;
		private List<PopupProfile> availableProfiles;
		private List<ColorMarker> availableColorMarkers;
		private List<GameTypeOption> availableGameTypes;

		private List<PlayerAlias> availableAliases;
		private PlayerAlias selectedAlias;
		private bool isNameInEditMode;

		private BaseStatsRangeViewModel baseStatsRange;

		private StatisticalExpressionViewModel expression;

		private bool isFish;
		private bool isReg;

		private ColorMarker colorMarker;
		private GameTypeOption gameType;
		private ProgressViewModel buildProgress;
		private bool hasReportResult;
		private string buildProgressResult;
		private PopupProfile popupProfile;
		private Rooms room;

		private bool isOpeningReport;
		private double loadReportProgressPercents;

		private RangeReportResultViewModel result;
		private bool isReportTabSelected;

		/// <summary>
		/// Replaced by a new source at the start of each build; Stop cancels whichever source was
		/// created last.
		/// </summary>
		private CancellationTokenSource buildOperationCancelTokenSource;

		public override void SetModel(RangeReport model)
		{
			base.SetModel(model);

			// Each call wraps the model's sub-objects in new child view models, replacing any
			// earlier children rather than updating them.
			BaseStatsRange = new BaseStatsRangeViewModel(model.BaseStatsRange);
			Expression = new StatisticalExpressionViewModel(model.Expression)
			{ ShouldBeBoolean = true };
			IsReg = model.IsReg;
			IsFish = model.IsFish;

			// An empty Guid means no marker. An id missing from the config also gives null through
			// FirstOrDefault, so it is handled the same way.
			ColorMarker = model.ColorMarkerId != Guid.Empty
				? Config.ConfigColorMarkers.I.ColorMarkers.FirstOrDefault(x => x.Id == model.ColorMarkerId)
				: null;
			// Id 0 means no game type. The fallback below takes the first configured game type, so
			// GameType is non-null whenever any exist, which CanEditGameType and GetModel's
			// GameType.Id depend on.
			GameType = model.GameTypeOptionId != 0
				? ConfigGameTypes.I.GetGameType(model.GameTypeOptionId)
				: null;

			if (GameType == null)
				GameType = ConfigGameTypes.I.GameTypes.FirstOrDefault();

			// Falls back to the first repository profile when the stored id resolves to no entity.
			PopupProfile = model.PopupProfileId.GetEntity<PopupProfile>() ?? Workflow.Get<Repository<PopupProfile>>().ListObjects.FirstOrDefault();
			// A null room is shown as Rooms.Unrecognized; GetModel maps it back to null.
			Room = model.Room ?? Rooms.Unrecognized;

			// A stored header means the report was built before. The summary then shows
			// loaded/processed counts, e.g. "120/5000 …", and HasReportResult = true enables
			// Rebuild instead of Build.
			RangeReportResultHeader repHeader = this.rangeResearchDbService.GetReportHeader(model.Id);
			if (repHeader != null)
			{
				this.BuildProgressResult = $"{repHeader.PlayersLoaded}/{repHeader.PlayersProcessed} {Properties.RangeResearch.PlayersFound}";
				this.HasReportResult = true;
				this.Result = new RangeReportResultViewModel(new RangeReportResult { Header = repHeader });
				this.Result.IsSelected = true;
			}


			// An alias id of 0 means no alias was chosen.
			if (model.AliasId != 0)
			{
				this.SelectedAlias = model.AliasId.GetEntity<PlayerAlias>();
			}
		}

		public override RangeReport GetModel(RangeReport model)
		{
			base.GetModel(model);
			// The placeholder marker added by PrepareColorMarkers has a null Color, so selecting
			// it stores Guid.Empty, the same as no marker.
			model.ColorMarkerId = ColorMarker != null && ColorMarker.Color != null
				? ColorMarker.Id
				: Guid.Empty;
			model.BaseStatsRange = BaseStatsRange.GetModel();
			model.Expression = Expression.GetModel();
			model.IsReg = IsReg;
			model.IsFish = IsFish;
			// Requires a non-null GameType, which SetModel's fallback supplies when at least one
			// game type is configured.
			model.GameTypeOptionId = GameType.Id;
			model.Room = Room == Rooms.Unrecognized ? null : (Rooms?)Room;
			model.PopupProfileId = PopupProfile?.Id ?? 0;
			model.AliasId = this.SelectedAlias?.Id ?? 0;

			return model;
		}

		public List<Rooms> AvailableRooms
		{
			get => availableRooms;
			set
			{
				this.availableRooms = value;
			}
		}

		public List<PopupProfile> AvailableProfiles
		{
			get => availableProfiles;
			set
			{
				this.availableProfiles = value;
				base.RaisePropertyChanged(nameof(AvailableProfiles));
			}
		}

		public List<ColorMarker> AvailableColorMarkers
		{
			get => availableColorMarkers;
			set
			{
				this.availableColorMarkers = value;
				base.RaisePropertyChanged(nameof(AvailableColorMarkers));
			}
		}

		public List<GameTypeOption> AvailableGameTypes
		{
			get => availableGameTypes;
			set
			{
				this.availableGameTypes = value;
				base.RaisePropertyChanged(nameof(AvailableGameTypes));
			}
		}


		public List<PlayerAlias> AvailableAliases
		{
			get => availableAliases;
			set
			{
				availableAliases = value;
				base.RaisePropertyChanged(nameof(AvailableAliases));
			}
		}

		public PlayerAlias SelectedAlias
		{
			get => selectedAlias;
			set
			{
				this.selectedAlias = value;
				base.RaisePropertyChanged(nameof(SelectedAlias));
			}
		}

		public bool IsNameInEditMode
		{
			get => this.isNameInEditMode;
			set
			{
				this.isNameInEditMode = value;
				base.RaisePropertyChanged(nameof(this.IsNameInEditMode));
			}
		}

		public BaseStatsRangeViewModel BaseStatsRange
		{
			get => baseStatsRange;
			set
			{
				baseStatsRange = value;
				base.RaisePropertyChanged(nameof(BaseStatsRange));
			}
		}

		public StatisticalExpressionViewModel Expression
		{
			get => expression;
			set
			{
				this.expression = value;
				base.RaisePropertyChanged(nameof(Expression));
			}
		}

		public bool IsFish
		{
			get { return isFish; }
			set
			{
				this.isFish = value;
				base.RaisePropertyChanged(nameof(IsFish));
			}
		}

		public bool IsReg
		{
			get { return isReg; }
			set
			{
				this.isReg = value;
				base.RaisePropertyChanged(nameof(IsReg));
			}
		}

		public ColorMarker ColorMarker
		{
			get => colorMarker;
			set
			{
				this.colorMarker = value;
				base.RaisePropertyChanged(nameof(ColorMarker));
			}
		}

		public GameTypeOption GameType
		{
			get => gameType;
			set
			{
				this.gameType = value;
				base.RaisePropertyChanged(nameof(GameType));
			}
		}

		public ProgressViewModel BuildProgress
		{
			get => buildProgress;
			set
			{ this.buildProgress = value; base.RaisePropertyChanged(nameof(BuildProgress)); }
		}

		/// <summary> Was loaded result or no </summary>
		public bool HasReportResult
		{
			get { return this.hasReportResult; }
			set { this.hasReportResult = value; base.RaisePropertyChanged(nameof(HasReportResult)); }
		}

		public string BuildProgressResult
		{
			get => buildProgressResult; set
			{ this.buildProgressResult = value; base.RaisePropertyChanged(nameof(BuildProgressResult)); }
		}

		public PopupProfile PopupProfile
		{
			get => popupProfile; set
			{ this.popupProfile = value; base.RaisePropertyChanged(nameof(PopupProfile)); }
		}

		public Rooms Room
		{
			get => this.room;
			set
			{
				this.room = value;
				base.RaisePropertyChanged(nameof(Room));
			}
		}



		public bool IsOpeningReport
		{
			get => this.isOpeningReport;
			set
			{
				this.isOpeningReport = value;
				this.RaisePropertyChanged(nameof(this.IsOpeningReport));
			}
		}

		public double LoadReportProgressPercents
		{
			get => this.loadReportProgressPercents;
			set { this.loadReportProgressPercents = value; this.RaisePropertyChanged(nameof(this.LoadReportProgressPercents)); }
		}

		public RangeReportResultViewModel Result
		{
			get => this.result;
			set { this.result = value; this.RaisePropertyChanged(nameof(Result)); }
		}

		public bool IsReportTabSelected
		{
			get { return this.isReportTabSelected; }
			set
			{
				this.isReportTabSelected = value;
				this.RaisePropertyChanged(nameof(IsReportTabSelected));
			}
		}

		/// <summary>
		/// Each read builds a new RelayCommand tied to the matching Can* method.
		/// </summary>
		public ICommand BuildReportCommand => new RelayCommand(this.BuildReport, this.CanBuildReport);
		public ICommand RebuildReportCommand => new RelayCommand(this.RebuildReport, this.CanRebuildReport);
		public ICommand StopCommand => new RelayCommand(this.Stop, this.CanStop);

		[MethodImpl(MethodImplOptions.NoInlining)]
		private async void StartReportAsync()
		{
			// Set for the length of the load; each exit path below resets it.
			IsOpeningReport = true;

			// The database read runs on a pool task, passing this as the loading observer. The
			// await returns to the calling context, where the window is then created.
			RangeReportResultData repData = await Task.Factory.StartNew(() => LoadReportData());
			if (repData == null)
			{
				Workflow.Get<IMessageDialogService>().ShowOkDialog("Can't load report data");
				IsOpeningReport = false;
				return;
			}
			StatisticsViewData viewData = new StatisticsViewData
			{
				GameTypeOption = this.GameType,
				GameTypeStatData = repData.Data,
			};

			// An explicitly chosen profile wins; otherwise the profile configured for the game
			// type is used, and with neither the report cannot be shown.
			PopupProfile profile = this.PopupProfile ?? ConfigGameTypes.I.GetPopupProfileId(this.GameType.GameType).GetEntity<PopupProfile>();
			if (profile == null)
			{
				Workflow.Get<IMessageDialogService>().ShowOkDialog($"No popup for \"{this.GameType}\"");
				IsOpeningReport = false;
				return;
			}

			StatisticsViewContext sVC = new StatisticsViewContext
			{
				IsRangeResearchReport = true,
				PopupProfile = profile
			};

			MainPopupLogical mainPopupLogical =
				new MainPopupLogical(viewData, sVC, profile);

			PopupWindowLogical popupWindowLogical =
				new PopupWindowLogical(mainPopupLogical) { PinOnMoved = false };
			Window view = ((Window)popupWindowLogical.GetRootView()).ToForceGCOnClosed(GCHelper.CollectAndLog);
			popupWindowLogical.RootView = view;
			ManualTreeHelper.SetLogicalView(view, popupWindowLogical);

			WindowPositionHelper.SetToOpenNearMouseToFitMonitor(view, -50, -75);
			PopupHelper.SetIsMainPopup(view, true);
			ManualPopupHelper.InitializePopup(view, popupWindowLogical, mainPopupLogical);
			view.Topmost = true;
			view.Show();
			IsOpeningReport = false;
		}

		/// <summary>
		/// The old stored data is deleted on a background task and awaited, so it is gone before
		/// the current model is saved and built again.
		/// </summary>
		private async void RebuildReport()
		{
			if (this.VerifyBuildConditions())
			{
				await Task.Factory.StartNew(() => this.DeleteReport());
				await this.BuildReportAsync(this.GetModel().SaveEntity());
			}
		}
		private async void BuildReport()
		{
			if (this.VerifyBuildConditions())
			{
				await this.BuildReportAsync(this.GetModel().SaveEntity());
			}
		}

		/// <summary>
		/// The observer gets the total player count so progress can be measured against it. Results
		/// are saved before Result is replaced.
		/// </summary>
		private async Task BuildReportAsync(RangeReport report)
		{
			// Clears the previous summary and result flag before the new run starts.
			this.BuildProgressResult = null;
			this.HasReportResult = false;
			var finalPlayersCount = Workflow.Get<Database.PlayersRepository>().PlayersCount;
			var progressObserver = new RangeReportBuildObserver(finalPlayersCount);
			this.BuildProgress = new ProgressViewModel(progressObserver);
			var builder = new RangeReportBuilder(progressObserver);
			// Tells WPF to re-evaluate command availability now that a new BuildProgress exists.
			CommandManager.InvalidateRequerySuggested();

			RangeReportResult reportResult = null;
			this.buildOperationCancelTokenSource = new CancellationTokenSource();
			var reportData = await builder.BuildReportAsync(report, this.buildOperationCancelTokenSource.Token);
			// The header records players found together with the processed and loaded counts taken
			// from the observer.
			reportResult = new RangeReportResult
			{
				Data = reportData,
				Header = new RangeReportResultHeader(report, reportData.PlayersFound,
					progressObserver.PlayersProcessedWhileFinding,
					progressObserver.LoadedPlayers)
			};

			// isDisposing stays true around SaveReport, so stopping is not offered once saving has
			// begun.
			progressObserver.OnSavingStarted();
			this.isDisposing = true;
			await Task.Factory.StartNew(() => Workflow.Get<IRangeResearchDbService>().SaveReport(reportResult));
			this.isDisposing = false;
			progressObserver.OnSavingCompleted();
			// The flag follows whether the builder returned data, which decides whether Build or
			// Rebuild is enabled next.
			if (reportResult.Data != null)
			{
				this.HasReportResult = true;
			}
			else
			{
				this.HasReportResult = false;
			}
			// Produces e.g. "150/12000 …, 00:03:27". The backslashes escape the colons, as
			// TimeSpan custom formats require.
			this.BuildProgressResult =
				$"{progressObserver.LoadedPlayers}/{progressObserver.PlayersProcessedWhileFinding} {Properties.RangeResearch.PlayersFound}, {progressObserver.ElapsedTime.ToString("hh\\:mm\\:ss")}";
			CommandManager.InvalidateRequerySuggested();
			this.Result = new RangeReportResultViewModel(reportResult);
			this.Result.IsSelected = true;
		}

		/// <summary>
		/// Build and Rebuild are mutually exclusive through HasReportResult. Both require a game
		/// type and no running build; before the first build BuildProgress is null, which counts as
		/// idle.
		/// </summary>
		private bool CanBuildReport()
		{
			return !HasReportResult && CanEditGameType() &&
				(BuildProgress == null ? true : !BuildProgress.IsWorking);
		}

		private bool CanRebuildReport()
		{
			return HasReportResult && CanEditGameType() &&
				(BuildProgress == null ? true : !BuildProgress.IsWorking);
		}

		/// <summary>
		/// Cancels the token passed to the builder in BuildReportAsync.
		/// </summary>
		private void Stop()
		{
			this.buildOperationCancelTokenSource.Cancel();
		}

		private bool CanStop()
		{
			// Before any build BuildProgress is null, and the ?? false keeps Stop disabled.
			return (BuildProgress?.IsWorking ?? false) && !this.isDisposing;
		}

		private RangeReportResultData LoadReportData()
		{
			// Passes this as the IReportLoadingObserver for the read.
			return Workflow.Get<IRangeResearchDbService>().GetReportData(Model.Id, GameType.Id, this);
		}

		private void DeleteReport()
		{
			Workflow.Get<IRangeResearchDbService>().DeleteReport(Model.Id);
		}

		#region Comboboxes


		private bool CanEditGameType()
		{
			return GameType != null;
		}


		private void PrepareColorMarkers()
		{
			AvailableColorMarkers = ConfigColorMarkers.I.ColorMarkers.ToList();
			// Index 0 holds a "no marker" entry with a null Color. It becomes the selection when
			// nothing is selected yet.
			AvailableColorMarkers.Insert(0, new ColorMarker { Color = null });
			ColorMarker = ColorMarker ?? AvailableColorMarkers.First();
		}

		private void PreparePopupProfiles()
		{
			this.AvailableProfiles = Workflow.Get<Repository<PopupProfile>>().ListObjects;
		}

		private void PrepareAliases()
		{
			// The leading null entry stands for "no alias"; Union also drops duplicate entries
			// from the repository list.
			AvailableAliases = (new List<PlayerAlias> { null })
				.Union(Workflow
				.GetOrThrow<Repository<PlayerAlias>>().ListObjects)
				.ToList();

		}
		#endregion

		private bool VerifyBuildConditions()
		{
			// The empty-database check runs first. The expression is checked only when it is
			// non-blank and not yet verified; verification then runs once and its outcome decides.
			if (!IsDataBaseNotEmpty())
			{
				Workflow.Get<IMessageDialogService>().ShowOkDialog(Properties.RangeResearch.EmptyDatabaseMsg);
				return false;
			}
			else if (!string.IsNullOrWhiteSpace(Expression.Value) &&
				!Expression.IsVerified)
			{
				Expression.VerifyCommand.Execute(null);
				if (!Expression.IsVerified)
				{
					Workflow.Get<IMessageDialogService>().ShowOkDialog(Properties.RangeResearch.VerifyExpressoinMsg);
					return false;
				}
			}

			return true;
		}

		private bool IsDataBaseNotEmpty()
		{
			// The database counts as non-empty once at least one hand has been built.
			return DatabaseService.GetBuiltHandsCount() > 0;
		}

		#region Handle data changed

		/// <summary>
		/// Loading-progress callback from the report read; it takes no action here.
		/// </summary>
		public void OnPlayerDataLoaded()
		{
		}

		private void OnColorMarkerConfigReloaded(ConfigColorMarkers obj)
		{
			PrepareColorMarkers();
		}

		private void OnGameTypeConfigReloaded(ConfigGameTypes obj)
		{
			AvailableGameTypes = ConfigGameTypes.I.GameTypes;
		}
		private void OnPopupProfileCreatedOrDeleted(PopupProfile obj)
		{
			PreparePopupProfiles();
		}

		private void OnPopupProfileDeleted(PopupProfile obj)
		{
			PreparePopupProfiles();
		}

		private void OnPopupProfileEdited(PopupProfile obj)
		{
			PreparePopupProfiles();
		}
		private void OnAliasesAdded(PlayerAlias obj)
		{
			PrepareAliases();
		}

		private void OnAliasesRemoved(PlayerAlias obj)
		{
			PrepareAliases();
		}

		private void OnAliasesEdited(PlayerAlias obj)
		{
			PrepareAliases();
		}

		private void PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
		{
			// Only these five properties trigger an automatic save here; changes to PopupProfile
			// or SelectedAlias are not saved by this handler.
			if (e.PropertyName == nameof(IsReg) ||
				e.PropertyName == nameof(IsFish) ||
				e.PropertyName == nameof(ColorMarker) ||
				e.PropertyName == nameof(GameType) ||
				e.PropertyName == nameof(Room))
			{
				GetModel().SaveEntity();
			}
		}

		private void BaseStatsChanged(BaseStatsRangeViewModel obj)
		{
			// Any base-stats change saves the whole model, not just the range.
			GetModel().SaveEntity();
		}

		private void ExpressionChanged(object sender, PropertyChangedEventArgs e)
		{
			// Every property change on the expression saves the whole model, whether or not it has
			// been verified.
			GetModel().SaveEntity();
		}
		#endregion
	}
}
