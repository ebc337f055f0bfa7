using System;
using Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public partial class DynamicHandHelperPartyCaption
    {
        /// <summary>
        /// PartyPoker's hands as its caption sends them: the hero is the room's (HeronameProviderFactory), and a hand's
        /// number is remembered as a startup hand's for as long as auto import takes a hand for fresh.
        /// </summary>
        public DynamicHandHelperPartyCaption()
        {
            sync = new object();
            startupHandsNumbers = new ExpirableHashSet<long>(TimeSpan.FromMinutes(ConfigAutoImport.I.FreshHandsPeriodMin));
            heronameProvider = HeronameProviderFactory.GetHeronameProvider(Rooms.PartyPoker);
            regHelper = Workflow.Get<IRegHelper>();
        }
    }
}
