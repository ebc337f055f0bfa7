/*
 * Registers the import services with Workflow as single instances. Some of them are registered
 * under an interface type, and AutoImportWorker is among them.
 */
using Common;
using ZenreVex.Config;

namespace ZenreVex.Import
{
    public class ImportModule
    {
        public void Initialize()
        {
            Workflow.RegisterInstance<ILastHandsProvider>(new LastHandsProvider());

            Workflow.RegisterInstance(new PreparedFiltersRepository());
            Workflow.RegisterInstance<IUnbuiltHandsProvider>(new UnbuiltHandsProvider());
            Workflow.RegisterInstance(new ImportStateProvider());
            Workflow.RegisterInstance<IHandsOnTableProvider>(new HandsOnTableProvider());
            Workflow.RegisterInstance(new HandsCounterDataProvider());
            Workflow.RegisterInstance(new AutoImportWorker());

            // Runs only after all the registrations above, AutoImportWorker included.
            ConfigHeronames.I.SubscribeToAutoImport();
        }
    }
}
