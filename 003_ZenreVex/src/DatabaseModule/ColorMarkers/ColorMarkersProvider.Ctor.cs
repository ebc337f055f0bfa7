using Common;
using Common.CompositeEvents;
using ZenreVex.Config;

namespace ZenreVex.Database
{
    public partial class ColorMarkersProvider
    {
        public ColorMarkersProvider(ColorMarkersRepository repository, IRegHelper regHelper)
        {
            this.repository = repository;
            this.regHelper = regHelper;

            ReloadRegFishMarkers(ConfigColorMarkers.I);
            Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigColorMarkers>>().Subscribe(OnColorMarkersChanged);
        }
    }
}
