using Microsoft.Practices.Prism.Events;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    public partial class ConfigGameTypes
    {
        /// <summary>
        /// The program's game types (I) learn of each HUD or popup profile cloned, saved (renamed) or deleted: the
        /// import's profiles dialog is wanted again when such a profile is used by no game type.
        /// </summary>
        static ConfigGameTypes()
        {
            var events = global::Common.Workflow.EventAggregator;
            events.GetEvent<MultiEntityCloned<PopupProfile>>().Subscribe(x => I.popupInfo_Created(x), ThreadOption.PublisherThread, true, null);
            events.GetEvent<MultiEntitySaved<PopupProfile>>().Subscribe(x => I.popupInfo_NameChanged(x), ThreadOption.PublisherThread, true, null);
            events.GetEvent<MultiEntityDeleted<PopupProfile>>().Subscribe(x => I.popupInfo_Deleted(x), ThreadOption.PublisherThread, true, null);
            events.GetEvent<MultiEntityCloned<HudProfile>>().Subscribe(x => I.hudProfile_Created(x), ThreadOption.PublisherThread, true, null);
            events.GetEvent<MultiEntitySaved<HudProfile>>().Subscribe(x => I.hudProfile_NameChanged(x), ThreadOption.PublisherThread, true, null);
            events.GetEvent<MultiEntityDeleted<HudProfile>>().Subscribe(x => I.hudProfile_Deleted(x), ThreadOption.PublisherThread, true, null);
        }
    }
}
