using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ProtoBuf;
using JsonNet = Newtonsoft.Json;

namespace ZenreVex.Config {
	[Serializable]
	[Config]
	[ProtoContract]
	[ViewModel(typeof(ConfigAutoImportViewModel))]
	public partial class ConfigAutoImport : SingleFileObject<ConfigAutoImport>, IHasDefault<ConfigAutoImport>
	{
		#region Serialized properties

		[ProtoMember(1)] public List<string> AutoImportFolders;

		[ProtoMember(2)] public string ArchiveDirectory;

		[ProtoMember(3, IsRequired = true)] public bool EnableArchive;

		/// <summary>
		/// Enable import from other trackers with side databases
		/// </summary>
		[ProtoMember(4)] public bool EnableImportFromSideTracker;

		/// <summary>
		/// Database name, where hands and players are actually stored
		/// </summary>
		[ProtoMember(5)] public string SideDatabaseName;

		[ProtoMember(6)] public ServerConnection SideServerConnection;

		/// <summary>
		/// we need a new real connection to the side databes, if it switched on/off
		/// </summary>
		[JsonNet.JsonIgnore] [CompareIgnore] public Lazy<ISideTrackerService> SideTrackerService;

		#endregion

		#region Static part

		private static ConfigAutoImport _instance;

		//fields are not initialized
		//methods need Load() or Save() to be initialized
		public static ConfigAutoImport I => _instance ?? (_instance = new ConfigAutoImport().Load());

		public ConfigAutoImport Default() {
			return new ConfigAutoImport
			{
				ArchiveDirectory = DirectoryHelper.GetRootDir() + "MyHandsArchive_TELVAREL",
				AutoImportFolders = new List<string>
					{
						DirectoryHelper.AppDataLocal + @"\PokerStars\HandHistory",
						DirectoryHelper.GetRootDir() + @"Programs\PartyGaming\PartyPoker\HandHistory",
						DirectoryHelper.AppDataRoaming + @"\PacificPoker\HandHistory",
						DirectoryHelper.Documents + @"\HandHistory",
						DirectoryHelper.Documents + @"\Winamax Poker\accounts",
						DirectoryHelper.ProgramFilesX86 + @"\AmericasCardroom\profiles",
						DirectoryHelper.User + @"\P5JavaClientSettings\handhistory"
					}
					.Where(Directory.Exists)
					.ToList()
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResetSideTrackerService() =>
			SideTrackerService = new Lazy<ISideTrackerService>(() => SideTrackersHelper.GetSideTrackerService(SideServerConnection, SideDatabaseName));

		#endregion

		#region Non-serialized

		[JsonNet.JsonIgnore] public int MonitorNewHandsIntervalMs;
		[JsonNet.JsonIgnore] public int ArchiveHandsIntervalMs;
		[JsonNet.JsonIgnore] public int SavePlayersIntervalMs;
		[JsonNet.JsonIgnore] public int FreshHandsPeriodMin;
		/// <summary>
		/// time in seconds to check, if some of the directories to monitor is not created already
		/// </summary>
		[JsonNet.JsonIgnore] public int DirectoryCreationMonitorIntervalSec;

		#endregion

	}
}
