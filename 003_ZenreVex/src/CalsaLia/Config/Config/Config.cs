/*
 * Gathers the settings screen's section view models into one bindable object, and each property
 * raises a change notification so the UI picks up replaced sections. SaveAllConfigChanges visits
 * the sections in a fixed order and asks each to persist itself. Selecting the databases tab
 * starts an asynchronous load of that section. The two reset commands each confirm with a dialog
 * before restoring defaults for a group of sections.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Config.Postflop_Diagram;
using ZenreVex.License;
using ObteTia;
using System.Windows;
using System.Windows.Input;

namespace ZenreVex.Config
{
	public partial class ConfigViewModel : ObservableObject
	{
		private ConfigHandViewViewModel configHandView;

		private ConfigNotesViewModel configNotes;

		private ConfigGameTypesViewModel configGameTypes;

		/// <summary>
		/// SaveAllConfigChanges does not visit this section, so edits here are not persisted by
		/// that pass.
		/// </summary>
		private ConfigMaintainanceViewModel maintainance;

		private ConfigDataViewGeneralViewModel dataViewGeneral;

		private ConfigPopupDataViewViewModel popupDataView;

		private ConfigHudDataViewViewModel hudDataView;

		private ConfigPreflopDiagramViewModel preflopDiagram;

		private ConfigPostflopDiagramViewModel postflopDiagram;

		private ConfigAutoImportViewModel autoImport;

		private ConfigHudGeneralViewModel hudGeneral;

		private ConfigNotesIconViewModel notesIcon;

		private ConfigStatsPopupGeneralViewModel statsPopupGeneral;

		private ConfigBoardGroupsViewModel boardGroups;

		private ConfigBetSizingViewModel betSizings;

		private ConfigRoomsViewModel rooms;

		private ConfigColorMarkersViewModel colorMarkers;

		/// <summary>
		/// Also skipped by SaveAllConfigChanges, as are navigationMenu, registrationDialog,
		/// databases and purchasedPackages.
		/// </summary>
		private ConfigDatabaseViewModel database;

		/// <summary>
		/// Exposed as ManualImport but typed as the stats-building section view model; it is saved
		/// through the same SaveIfChanged call as the others.
		/// </summary>
		private ConfigStatsBuildingViewModel manualImport;

		private ConfigReplayerViewModel replayer;

		private NavigationMenuViewModel navigationMenu;

		private ConfigLogginViewModel logging;

		private RegistrationDialogViewModel registrationDialog;

		private ConfigPlayerAliasesViewModel aliases;

		private ConfigCurrenciesViewModel currencies;

		private ConfigDatabasesViewModel databases;

		private ConfigLanguagesViewModel languages;

		private PurchasedPackagesViewModel purchasedPackages;

		/// <summary>
		/// Backing flag for tab selection; its setter, not the field, triggers the databases load.
		/// </summary>
		private bool isDatabasesTabSeleceted;

		public ConfigHandViewViewModel ConfigHandView
		{
			get
			{
				return this.configHandView;
			}
			set
			{
				// No equality check: assigning the same instance still raises PropertyChanged, so
				// bindings re-read the value. Every section property below follows this pattern.
				this.configHandView = value;
				base.RaisePropertyChanged("ConfigHandView");
			}
		}

		public ConfigNotesViewModel ConfigNotes
		{
			get
			{
				return this.configNotes;
			}
			set
			{
				this.configNotes = value;
				base.RaisePropertyChanged("ConfigNotes");
			}
		}

		public ConfigGameTypesViewModel ConfigGameTypes
		{
			get
			{
				return this.configGameTypes;
			}
			set
			{
				this.configGameTypes = value;
				base.RaisePropertyChanged("ConfigGameTypes");
			}
		}

		public ConfigMaintainanceViewModel Maintainance
		{
			get
			{
				return this.maintainance;
			}
			set
			{
				this.maintainance = value;
				base.RaisePropertyChanged("Maintainance");
			}
		}

		public ConfigDataViewGeneralViewModel DataViewGeneral
		{
			get
			{
				return this.dataViewGeneral;
			}
			set
			{
				this.dataViewGeneral = value;
				base.RaisePropertyChanged("DataViewGeneral");
			}
		}

		public ConfigPopupDataViewViewModel PopupDataView
		{
			get
			{
				return this.popupDataView;
			}
			set
			{
				this.popupDataView = value;
				base.RaisePropertyChanged("PopupDataView");
			}
		}

		public ConfigHudDataViewViewModel HudDataView
		{
			get
			{
				return this.hudDataView;
			}
			set
			{
				this.hudDataView = value;
				base.RaisePropertyChanged("HudDataView");
			}
		}

		public ConfigPreflopDiagramViewModel PreflopDiagram
		{
			get
			{
				return this.preflopDiagram;
			}
			set
			{
				this.preflopDiagram = value;
				base.RaisePropertyChanged("PreflopDiagram");
			}
		}

		public ConfigPostflopDiagramViewModel PostflopDiagram
		{
			get
			{
				return this.postflopDiagram;
			}
			set
			{
				this.postflopDiagram = value;
				base.RaisePropertyChanged("PostflopDiagram");
			}
		}

		public ConfigAutoImportViewModel AutoImport
		{
			get
			{
				return this.autoImport;
			}
			set
			{
				this.autoImport = value;
				base.RaisePropertyChanged("AutoImport");
			}
		}

		public ConfigHudGeneralViewModel HudGeneral
		{
			get
			{
				return this.hudGeneral;
			}
			set
			{
				this.hudGeneral = value;
				base.RaisePropertyChanged("HudGeneral");
			}
		}

		public ConfigNotesIconViewModel NotesIcon
		{
			get
			{
				return this.notesIcon;
			}
			set
			{
				this.notesIcon = value;
				base.RaisePropertyChanged("NotesIcon");
			}
		}

		public ConfigStatsPopupGeneralViewModel StatsPopupGeneral
		{
			get
			{
				return this.statsPopupGeneral;
			}
			set
			{
				this.statsPopupGeneral = value;
				base.RaisePropertyChanged("StatsPopupGeneral");
			}
		}

		public ConfigBoardGroupsViewModel BoardGroups
		{
			get
			{
				return this.boardGroups;
			}
			set
			{
				this.boardGroups = value;
				base.RaisePropertyChanged("BoardGroups");
			}
		}

		public ConfigBetSizingViewModel BetSizings
		{
			get
			{
				return this.betSizings;
			}
			set
			{
				this.betSizings = value;
				base.RaisePropertyChanged("BetSizings");
			}
		}

		public ConfigRoomsViewModel Rooms
		{
			get
			{
				return this.rooms;
			}
			set
			{
				this.rooms = value;
				base.RaisePropertyChanged("Rooms");
			}
		}

		public ConfigColorMarkersViewModel ColorMarkers
		{
			get
			{
				return this.colorMarkers;
			}
			set
			{
				this.colorMarkers = value;
				base.RaisePropertyChanged("ColorMarkers");
			}
		}

		public ConfigDatabaseViewModel Database
		{
			get
			{
				return this.database;
			}
			set
			{
				this.database = value;
				base.RaisePropertyChanged("Database");
			}
		}

		public ConfigStatsBuildingViewModel ManualImport
		{
			get
			{
				return this.manualImport;
			}
			set
			{
				this.manualImport = value;
				base.RaisePropertyChanged("ManualImport");
			}
		}

		public ConfigReplayerViewModel Replayer
		{
			get
			{
				return this.replayer;
			}
			set
			{
				this.replayer = value;
				base.RaisePropertyChanged("Replayer");
			}
		}

		public NavigationMenuViewModel NavigationMenu
		{
			get
			{
				return this.navigationMenu;
			}
			set
			{
				this.navigationMenu = value;
				base.RaisePropertyChanged("NavigationMenu");
			}
		}

		public ConfigLogginViewModel Logging
		{
			get
			{
				return this.logging;
			}
			set
			{
				this.logging = value;
				base.RaisePropertyChanged("Logging");
			}
		}

		public RegistrationDialogViewModel RegistrationDialog
		{
			get
			{
				return this.registrationDialog;
			}
			set
			{
				this.registrationDialog = value;
				base.RaisePropertyChanged("RegistrationDialog");
			}
		}

		public ConfigPlayerAliasesViewModel Aliases
		{
			get
			{
				return this.aliases;
			}
			set
			{
				this.aliases = value;
				base.RaisePropertyChanged("Aliases");
			}
		}

		public ConfigCurrenciesViewModel Currencies
		{
			get
			{
				return this.currencies;
			}
			set
			{
				this.currencies = value;
				base.RaisePropertyChanged("Currencies");
			}
		}

		public ConfigDatabasesViewModel Databases
		{
			get
			{
				return this.databases;
			}
			set
			{
				this.databases = value;
				base.RaisePropertyChanged("Databases");
			}
		}

		public ConfigLanguagesViewModel Languages
		{
			get
			{
				return this.languages;
			}
			set
			{
				this.languages = value;
				base.RaisePropertyChanged("Languages");
			}
		}

		public PurchasedPackagesViewModel PurchasedPackages
		{
			get
			{
				return this.purchasedPackages;
			}
			set
			{
				this.purchasedPackages = value;
				base.RaisePropertyChanged("PurchasedPackages");
			}
		}

		public bool IsDatabasesTabSeleceted
		{
			get
			{
				return this.isDatabasesTabSeleceted;
			}
			set
			{
				this.isDatabasesTabSeleceted = value;
				base.RaisePropertyChanged("IsDatabasesTabSeleceted");
				// Only a true value loads, and no prior state is checked, so every assignment of
				// true reloads even if the tab was already selected. False only records the
				// deselection.
				if (value)
				{
					// The load runs in an async void method, so the setter returns at the first
					// await and the tab can appear before its data arrives.
					this.OnDatabasesTabSeleceted();
				}
			}
		}

		/// <summary>
		/// Auto-property without change notification, so the view only sees a command assigned
		/// before it binds.
		/// </summary>
		public ICommand SaveCommand
		{
			get;
			set;
		}

		/// <summary>
		/// No notification here either, so changing it later does not update bindings.
		/// </summary>
		public bool IsSelected
		{
			get;
			set;
		}

		/// <summary>
		/// The expression body runs on each read, so every get creates a fresh RelayCommand
		/// wrapping the same method.
		/// </summary>
		public ICommand ResetToDefaultDataViewGeneralCommand => new RelayCommand(ResetDataViewsToDefault);

		public ICommand ResetToDefaultHudGeneralCommand => new RelayCommand(ResetHudGeneralAndNotesIcon);

		/// <summary>
		/// Async void because it is started from a property setter, which cannot await.
		/// </summary>
		private async void OnDatabasesTabSeleceted()
		{
			await Databases.Load();
		}

		/// <summary>
		/// Sections are saved one after another in this order; if a call throws, the sections after
		/// it are not saved. Most calls write only when their section reports a change.
		/// </summary>
		private void SaveAllConfigChanges()
		{
			ConfigHandView.SaveIfChanged();
			ConfigNotes.SaveIfChanged();
			ConfigGameTypes.SaveIfChanged();
			DataViewGeneral.SaveIfChanged();
			PopupDataView.SaveIfChanged();
			HudDataView.SaveIfChanged();
			PreflopDiagram.SaveIfChanged();
			PostflopDiagram.SaveIfChanged();
			AutoImport.SaveIfChanged();
			HudGeneral.SaveIfChanged();
			NotesIcon.SaveIfChanged();
			StatsPopupGeneral.SaveIfChanged();
			BoardGroups.SaveIfChanged();
			BetSizings.SaveIfChanged();
			Rooms.SaveIfChanged();
			ColorMarkers.SaveIfChanged();
			ManualImport.SaveIfChanged();
			Replayer.SaveIfChanged();
			Logging.SaveIfChanged();
			// Save, not SaveIfChanged: aliases are written on every pass whether or not they were
			// edited.
			Aliases.Save();
			Currencies.SaveIfChanged();
			Languages.SaveIfChanged();
		}

		private void ResetDataViewsToDefault()
		{
			// Only a Yes answer proceeds; No, Cancel or closing the dialog leaves all three
			// sections untouched.
			if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(ZenreVex.Properties.Common.AreYouSure, false) == MessageBoxResult.Yes)
			{
				// The general, HUD and popup data views are reset together so they return to
				// defaults as one group.
				DataViewGeneral.ResetToDefault();
				HudDataView.ResetToDefault();
				PopupDataView.ResetToDefault();
			}
		}

		private void ResetHudGeneralAndNotesIcon()
		{
			// Same confirmation as the data-view reset; only Yes continues.
			if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(ZenreVex.Properties.Common.AreYouSure, false) == MessageBoxResult.Yes)
			{
				// HUD general settings and the notes icon reset as a pair under a single
				// confirmation.
				HudGeneral.ResetToDefault();
				NotesIcon.ResetToDefault();
			}
		}
	}
}
