using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    public partial class GameTypeOptionViewModel
    {
        /// <summary>A game type on the game types page; its HUD and popup choices follow the profiles saved, cloned and deleted.</summary>
        public GameTypeOptionViewModel(GameTypeOption model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
            Workflow.EventAggregator.GetEvent<MultiEntitySaved<HudProfile>>().Subscribe(HudProfileSaved);
            Workflow.EventAggregator.GetEvent<MultiEntityCloned<HudProfile>>().Subscribe(HudProfilesCloned);
            Workflow.EventAggregator.GetEvent<MultiEntityDeleted<HudProfile>>().Subscribe(HudProfileDeleted);
            Workflow.EventAggregator.GetEvent<MultiEntitySaved<PopupProfile>>().Subscribe(PopupProfileSaved);
            Workflow.EventAggregator.GetEvent<MultiEntityCloned<PopupProfile>>().Subscribe(PopupProfilesCloned);
            Workflow.EventAggregator.GetEvent<MultiEntityDeleted<PopupProfile>>().Subscribe(PopupProfileDeleted);
            UpdateAvailableHuds();
            UpdateAvailablePopups();
        }
    }
}
