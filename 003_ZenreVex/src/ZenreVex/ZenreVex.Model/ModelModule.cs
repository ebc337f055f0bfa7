/*
 * Loads the application's model data at startup and publishes each repository, tree and factory in
 * the Workflow container, where later code looks them up by type. Initialize registers protobuf
 * metadata for two framework geometry types, then loads the repositories. Entity types organised
 * in folder trees get tree sync managers plus a repository built from the loaded tree. Flat types
 * get a file-backed Repository<T> read through protobuf. Every load path returns without doing
 * anything when MainModel.IsModelLoadAvaliable is false, and each reports counts to the log and
 * telemetry.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.RangeResearch;
using ZenreVex.Telemetry;
using ZenreVex.Config;

using Common;
using Common.ObjectCopier;
using Gurock.SmartInspect;

namespace ZenreVex.Model
{
	public partial class ModelModule
	{
		/// <summary>
		/// Static, so the guard in LoadProtoMetadata holds across all ModelModule instances once
		/// set.
		/// </summary>
		public static bool IsProtoMetadataLoaded;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Initialize()
		{
			// Runs first so the protobuf default model knows the Point and Rectangle layouts
			// before any protobuf-based loading below.
			LoadProtoMetadata();
			LoadRepositories();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadRepositories()
		{
			// When model loading is unavailable, nothing is loaded or registered, so later
			// Workflow.Get calls for these types find no instance.
			if (!MainModel.IsModelLoadAvaliable)
				return;

			LoadMultiEntityWithSubCategories<Filter>();
			LoadMultiEntityWithSubCategories<Badge>();
			LoadMultiEntityWithSubCategories<ExpressionStat>();
			LoadMultiEntityWithSubCategories<RangeReport>();

			// One factory instance is registered under both its base and derived type, so either
			// lookup returns the same object.
			var filterFactory = new FactoryWithDialogs<Filter>(new ObjectCopierProto(), GlobalConfig.AllowCreateBaseEntities);
			Workflow.RegisterInstance<Factory<Filter>>(filterFactory);
			Workflow.RegisterInstance<FactoryWithDialogs<Filter>>(filterFactory);
			var badgeFactory = new BadgeFactory(new ObjectCopierProto(), GlobalConfig.AllowCreateBaseEntities);
			Workflow.RegisterInstance<Factory<Badge>>(badgeFactory);
			Workflow.RegisterInstance<FactoryWithDialogs<Badge>>(badgeFactory);
			RegisterFactory<ExpressionStat>();
			RegisterFactory<RangeReport>();

			LoadMultiEntities<PopupProfile>(PathsProvider.GetRelativeDir<PopupProfile>(), PathsProvider.PopupProfileExtension, "PopupProfiles");
			LoadMultiEntities<HudProfile>(PathsProvider.GetRelativeDir<HudProfile>(), PathsProvider.HudProfileExtenion, "HudProfiles");

			var popupProfileFactory = new PopupProfileFactory(new ObjectCopierProto(), GlobalConfig.AllowCreateBaseEntities);
			Workflow.RegisterInstance<Factory<PopupProfile>>(popupProfileFactory);
			Workflow.RegisterInstance<FactoryWithDialogs<PopupProfile>>(popupProfileFactory);

			var hudProfileFactory = new HudProfileFactory(new ObjectCopierProto(), GlobalConfig.AllowCreateBaseEntities);
			Workflow.RegisterInstance<Factory<HudProfile>>(hudProfileFactory);
			Workflow.RegisterInstance<FactoryWithDialogs<HudProfile>>(hudProfileFactory);

			LoadMultiEntities<FilterGroup>(PathsProvider.GetRelativeDir<FilterGroup>(), PathsProvider.FilterGroupsExtension, "FilterGroups");

			LoadMultiEntities<PlayerAlias>(PathsProvider.GetRelativeDir<PlayerAlias>(), PathsProvider.GetExtension<PlayerAlias>(), "PlayerAliases");
			LoadMultiEntitiesWithoutSubCategories<Template<FontOptions>>(PathsProvider.GetRelativeDir<Template<FontOptions>>(), PathsProvider.GetExtension<Template<FontOptions>>(), "TemplatedFonts");
			LoadMultiEntitiesWithoutSubCategories<Template<CellBackground>>(PathsProvider.GetRelativeDir<Template<CellBackground>>(), PathsProvider.GetExtension<Template<CellBackground>>(), "TemplatedBackgrounds");
			LoadMultiEntitiesWithoutSubCategories<Template<BorderOptions>>(PathsProvider.GetRelativeDir<Template<BorderOptions>>(), PathsProvider.GetExtension<Template<BorderOptions>>(), "TemplatedFonts");
			
			var filterIdRepository = new FilterIdRepository().Load() as FilterIdRepository;
			Workflow.RegisterInstance(filterIdRepository);

			Workflow.RegisterInstance(new FilterGroupsIdRepository().Load() as FilterGroupsIdRepository);
			var quickNotesRepository = new QuickNotesRepository();
			quickNotesRepository.LoadAll();
			Workflow.RegisterInstance(quickNotesRepository);

			// Sums QuickNotes.Count over every entry, e.g. two entries with 3 and 4 notes report
			// 7.
			Telemetric.Main.TrackMetric("Quick notes count", quickNotesRepository.Values.Sum(x => x.Value.QuickNotes.Count));
			Workflow.RegisterInstance(new PopupProfileProxyProvider());

			Workflow.RegisterInstance(new HudProfileProxyProvider());
			Workflow.RegisterInstance(new FilterCheckProxyProvider());
			Workflow.RegisterInstance(new FilterGroupProxyProvider());
			Workflow.RegisterInstance<IProfileForGametypeProvider>(new ProfilesForGametypeProvider());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LoadProtoMetadata()
		{
			// Makes repeated calls harmless, since adding the same type to
			// RuntimeTypeModel.Default a second time would be redundant.
			if (IsProtoMetadataLoaded) return;

			// Passing false skips protobuf-net's default member inference, and the listed members
			// get consecutive field numbers in the order given.
			ProtoBuf.Meta.RuntimeTypeModel.Default.Add(typeof(System.Windows.Point), false).Add("X", "Y");
			ProtoBuf.Meta.RuntimeTypeModel.Default.Add(typeof(System.Drawing.Rectangle), false).Add("X", "Y", "Width", "Height");

			IsProtoMetadataLoaded = true;
		}

		/// <summary>
		/// Derives the directory and extension from PathsProvider and uses the type name as the
		/// label, e.g. T = Foo passes "Foo".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LoadMultiEntities<T>(bool includeSubDirectories = false)
			where T : MultiEntity, new()
		{
			LoadMultiEntities<T>(
					PathsProvider.GetRelativeDir<T>(),
					PathsProvider.GetExtension<T>(),
					typeof(T).Name,
					includeSubDirectories);
		}

		/// <summary>
		/// Builds a folder tree for T whose changes are observed through the tree and file sync
		/// managers, then derives the repository from that tree.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadMultiEntityWithSubCategories<T>()
			where T : MultiEntity
		{
			if (!MainModel.IsModelLoadAvaliable)
				return;

			var stopwatch = Stopwatch.StartNew();
			var treeSyncManager = new TreesSyncManager<T>();
			// Registered before the root folder is built because the observer proxy fetches it
			// back with Workflow.Get.
			Workflow.RegisterInstance(new TreesFilesSyncManager<T>());
			Workflow.RegisterInstance(treeSyncManager);
			var folderTree = new MultiEntityRootFolder<T>(
				PathsProvider.GetRelativeDir<T>(), 
				new UndoRedoManager(), 
				new TreeItemObserverProxy(treeSyncManager, Workflow.Get<TreesFilesSyncManager<T>>()));
			treeSyncManager.Add(folderTree);
			// The tree must be loaded before the repository is built from it, or the repository
			// would see an empty tree.
			TreeHelper.LoadTree(folderTree, LogSessions.Main);
			Workflow.RegisterInstance(folderTree);
						
			var repository = RepositoryLoadHelper.LoadRepositoryFromRootFolder(folderTree);

			Workflow.RegisterInstance(repository);

			Logger.Main.LogMessage($"{repository.ListObjects.Count} {typeof(T).Name} loaded for {stopwatch.Elapsed}");
			stopwatch.Stop();

			Telemetric.Main.TrackMetric(typeof(T).Name + "s total", repository.ListObjects.Count);
			// Counts entities that are neither base entities nor from a pack, e.g. 10 loaded with
			// 6 base and 1 with a PackId gives 3.
			Telemetric.Main.TrackMetric("Custom " + typeof(T).Name + "s count", repository.ListObjects.Count(x => !x.IsBase && x.PackId == null));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void LoadMultiEntities<T>(string relativeDir, string extension, string stringFormat, bool recursive = false) where T : MultiEntity, new()
		{
			if (!MainModel.IsModelLoadAvaliable)
				return;

			var stopwatch = Stopwatch.StartNew();
			// Files are looked up under Directories.Root plus the relative directory with the
			// given extension. Load receives the recursive flag and returns the repository that
			// gets registered.
			var repository = new Repository<T>(
				new SaveLoadObjectProto(),
				Directories.Root + relativeDir,
				extension,
				Directories.Root + PathsProvider.BinDirectory).Load(recursive, LogSessions.Main);
			Workflow.RegisterInstance(repository);

			stopwatch.Stop();
			Logger.Main.LogMessage($"{repository.ListObjects.Count} {typeof(T).Name} loaded for {stopwatch.Elapsed}.");

			// Each flat type loaded here also gets a dialog-capable factory under both
			// registrations.
			var factory = new FactoryWithDialogs<T>(new ObjectCopierProto(), GlobalConfig.AllowCreateBaseEntities);
			Workflow.RegisterInstance<Factory<T>>(factory);
			Workflow.RegisterInstance<FactoryWithDialogs<T>>(factory);
			Telemetric.Main.TrackMetric(typeof(T).Name + "s total", repository.ListObjects.Count);
			Telemetric.Main.TrackMetric("Custom " + typeof(T).Name + "s count", repository.ListObjects.Count(x => !x.IsBase && x.PackId == null));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadMultiEntitiesWithoutSubCategories<T>(string relativeDir, string extension, string stringFormat) 
			where T : MultiEntity, new() 
		{
			var stopwatch = Stopwatch.StartNew();

			var repository = new Repository<T>(
				new SaveLoadObjectProto(),
				Directories.Root + relativeDir,
				extension,
				Directories.Root + PathsProvider.BinDirectory).Load(true, LogSessions.Main);
			Workflow.RegisterInstance(repository);
			Workflow.RegisterInstance(new Factory<T>((IObjectCopier)null, GlobalConfig.AllowCreateBaseEntities));
			Logger.Main.LogMessage($"{repository.ListObjects.Count} of {typeof(T).Name} loaded for {stopwatch.Elapsed}");

			Telemetric.Main.TrackMetric(typeof(T).Name + "s total", repository.ListObjects.Count);
		}

		/// <summary>
		/// Needs Repository&lt;T&gt; to be registered already. Removes entities that are locked,
		/// flagged for removal and whose pack is not purchased, logging each removed name and pack.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RemoveHighlyLockedMultiEntities<T>()
			where T : MultiEntity
		{
			var removedObjects = Workflow.Get<Repository<T>>().RemoveObjects(x => x.IsLocked && x.ShouldBeRemovedIfNotPurchased && !LicenseProvider.IsPackPurchased(x.PackId));
			foreach(var rm in removedObjects)
			{
				LogSessions.Main.LogMessage($"{typeof(T).Name} {rm.Name} removed because {rm.PackId} not purchased and author locked it to the highest level");
			}
		}
	}
}
