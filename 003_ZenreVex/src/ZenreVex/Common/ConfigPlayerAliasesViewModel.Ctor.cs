using System.Linq;
using Common;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    public partial class ConfigPlayerAliasesViewModel
    {
        /// <summary>The settings page of the player aliases, over the aliases' repository; Save writes the changes.</summary>
        public ConfigPlayerAliasesViewModel()
        {
            aliasRepository = Workflow.Get<Repository<PlayerAlias>>();
            Aliases = aliasRepository.ListObjects.Select(x => new PlayerAliasViewModel(x)).ToObservableCollection();
            Aliases.CollectionChanged += OnAliasesCollectionChanged;
        }
    }
}
