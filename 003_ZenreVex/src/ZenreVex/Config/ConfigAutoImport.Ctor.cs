using System.Collections.Generic;
using ZenreVex.Import;

namespace ZenreVex.Config
{
	public partial class ConfigAutoImport
	{
		/// <summary>
		/// The non-serialized intervals of the auto import (nothing else sets them; at 0 the timers would
		/// spin and no hand file would count as fresh): new hands checked each second, archiving each minute, the
		/// players saved as often as the import's players cache (ConfigImport), files written within the last hour
		/// taken as fresh at start, and new hand-history folders looked for every 10 seconds. The side tracker's service
		/// is made as the settings page makes it on save, so a config loaded or made new has it too. No folder yet: protobuf
		/// fills what was saved, so a list saved empty loads empty, not null.
		/// </summary>
		public ConfigAutoImport()
		{
			MonitorNewHandsIntervalMs = 1000;
			ArchiveHandsIntervalMs = 60 * 1000;
			SavePlayersIntervalMs = ConfigImport.SavePlayersCacheIntervalSec * 1000;
			FreshHandsPeriodMin = 60;
			DirectoryCreationMonitorIntervalSec = 10;
			AutoImportFolders = new List<string>();
			ResetSideTrackerService();
		}
	}
}
