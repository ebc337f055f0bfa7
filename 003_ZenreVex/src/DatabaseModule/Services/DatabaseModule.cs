/*
 * Prepares the database and registers the data services in Workflow at startup, and is skipped
 * entirely in unit-test mode. The schema update and large-objects table come first, then the
 * repositories, then the services built on them. Registration order matters wherever a constructor
 * or Workflow.Get needs an earlier instance. The static flags let callers turn off the background
 * loads of base stats, players and tournament info.
 */
using System.Threading.Tasks;
using Common;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;
using ZenreVex.Telemetry;

namespace ZenreVex.Database
{
	public class DatabaseModule
	{
		#region Static Fields

		/// <summary>
		/// Read only inside Initialize, so it must be set beforehand; it also controls the
		/// PlayersRepository load.
		/// </summary>
		public static bool LoadPlayersBaseStats = true;
		public static bool LoadTournamentInfo = true;

		#endregion

		#region Methods

		public void Initialize()
		{
			if (EnvironmentHelper.IsUnitTestMode)
				return;

			UpdateDbHelper.Update();
			LargeObjectsTableHelper.CreateTableIfNotExists();

			Workflow.RegisterInstance(new PlayerNotesProvider());
			Workflow.RegisterInstance(new QuickNotesService());

            var colorRepository = new ColorMarkersRepository();
            // Loaded synchronously, so the ColorMarkersProvider built on this repository sees
            // saved markers at once.
            colorRepository.LoadAll();
            Workflow.RegisterInstance(colorRepository);

            var playerBaseStatsRepository = new PlayersBaseStatsRepository();
			Workflow.RegisterInstance(playerBaseStatsRepository);
			// Registered before loading, so consumers can resolve the repository while its data is
			// still arriving.
			if (LoadPlayersBaseStats)
				playerBaseStatsRepository.LoadInBackground();

			var regHelper = new RegHelper();
			Workflow.RegisterInstance<IRegHelper>(regHelper);

            Workflow.RegisterInstance<IColorMarkersProvider>(new ColorMarkersProvider(colorRepository, regHelper));

            var playerStatProvider = new PsdCache();
            Workflow.RegisterInstance(playerStatProvider);
	        Workflow.RegisterInstance<IPlayerStatisticsDataProvider>(playerStatProvider);
			Workflow.RegisterInstance(new BadgesCache());

			Workflow.RegisterInstance(new GamenumbersDatabaseProvider());
			// Resolves the provider registered on the line above, so these two lines must stay in
			// this order.
			Workflow.RegisterInstance(new CheckDuplicates(Workflow.Get<GamenumbersDatabaseProvider>()));
			Workflow.RegisterInstance(new SaveHandLightService());

            var playerRepository = new PlayersRepository();
            Workflow.RegisterInstance(playerRepository);
			if (LoadPlayersBaseStats)
				Task.Factory.StartNew(playerRepository.Load);

            var tournamentInfoRepository = new TournamentInfoRepository();
            Workflow.RegisterInstance(tournamentInfoRepository);
			if (LoadTournamentInfo)
				Task.Factory.StartNew(tournamentInfoRepository.Load);

            Workflow.RegisterInstance<IDatabaseDialogService>(new DatabaseDialogServiceService());

            // Runs a hand count query during startup and reports the total as telemetry.
            Telemetric.Main.TrackMetric(TeleMetrics.HandsInDatabaseTotal, DatabaseService.GetHandsCount());
        }

		#endregion
	}
}
