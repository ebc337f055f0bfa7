using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Config.Postflop_Diagram;
using ZenreVex.License;

namespace ZenreVex.Config
{
	public partial class ConfigViewModel
	{
		/// <summary>The settings window's pages, each over its setting's singleton; Save writes the changed ones and tells the program the settings are saved.</summary>
		public ConfigViewModel()
		{
			ConfigHandView = new ConfigHandViewViewModel();
			ConfigNotes = new ConfigNotesViewModel(global::ZenreVex.DataView.ConfigNotes.I);
			ConfigGameTypes = new ConfigGameTypesViewModel(global::ZenreVex.Model.ConfigGameTypes.I);
			Maintainance = new ConfigMaintainanceViewModel { FiltersMaintainance = new FiltersMaintainaceViewModel() };
			DataViewGeneral = new ConfigDataViewGeneralViewModel(ConfigDataViewGeneral.I);
			PopupDataView = new ConfigPopupDataViewViewModel(ConfigPopupDataView.I);
			HudDataView = new ConfigHudDataViewViewModel(ConfigHudDataView.I);
			PreflopDiagram = new ConfigPreflopDiagramViewModel(ConfigPreflopDiagram.I);
			PostflopDiagram = new ConfigPostflopDiagramViewModel(ConfigPostflopDiagram.I);
			AutoImport = new ConfigAutoImportViewModel(ConfigAutoImport.I);
			HudGeneral = new ConfigHudGeneralViewModel(ConfigHudGeneral.I);
			NotesIcon = new ConfigNotesIconViewModel(ConfigNotesIcon.I);
			StatsPopupGeneral = new ConfigStatsPopupGeneralViewModel(ConfigStatsPopupGeneral.I);
			BoardGroups = new ConfigBoardGroupsViewModel(ConfigBoardGroups.I);
			BetSizings = new ConfigBetSizingViewModel(ConfigBetSizing.I);
			Rooms = new ConfigRoomsViewModel(ConfigRooms.I);
			ColorMarkers = new ConfigColorMarkersViewModel(ConfigColorMarkers.I);
			Database = new ConfigDatabaseViewModel();
			ManualImport = new ConfigStatsBuildingViewModel(ConfigStatsBuilding.I);
			Replayer = new ConfigReplayerViewModel(ConfigReplayer.I);
			NavigationMenu = new NavigationMenuViewModel();
			Logging = new ConfigLogginViewModel(ConfigLogging.I);
			RegistrationDialog = new RegistrationDialogViewModel();
			Aliases = new ConfigPlayerAliasesViewModel();
			Currencies = new ConfigCurrenciesViewModel(ConfigCurrencies.I);
			Databases = new ConfigDatabasesViewModel();
			Languages = new ConfigLanguagesViewModel(ConfigLanguage.I);
			var packs = LicenseProvider.LicenseInfoAnswer?.PurchasedPacksInfo(LicenseProvider.Decryptor);
			PurchasedPackages = new PurchasedPackagesViewModel(packs == null
				? new System.Collections.Generic.List<PurchasedPackageInfo>()
				: packs.PurchasedPacksIds.Select(id => new PurchasedPackageInfo { Name = id, IsLifetime = true })
					.Concat(packs.SubscribedPacks.Where(x => x.IsActiveNow).Select(x => new PurchasedPackageInfo { Name = x.PackId, DaysLeft = x.DaysLeft }))
					.ToList());
			SaveCommand = new RelayCommand(() =>
			{
				SaveAllConfigChanges();
				WorkflowPoint.SettingsSaved.Publish(null);
			});
		}
	}
}
