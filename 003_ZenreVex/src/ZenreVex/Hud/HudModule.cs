/*
 * Registers the HUD's services with Workflow at startup, then starts a receiver on
 * DynamicMessagesReceiver.PipeName whose two callbacks pass incoming messages and party hands to
 * the HudManager.
 */
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Import;

namespace ZenreVex.Hud
{
    public class HudModule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            // One instance is both registered as IFindTable and given to HudManager, so the two
            // share it.
            var findTable = new FindTableDynamic();
            Workflow.RegisterInstance<IFindTable>(findTable);
            Workflow.RegisterInstance(new ZoomTablesProvider());
            Workflow.RegisterInstance(new HudManager(findTable));
            var hudManager = Workflow.Get<HudManager>();
            new DynamicMessagesReceiver(DynamicMessagesReceiver.PipeName, hudManager.OnDynamicMessagesReceived,
                new DynamicHandHelperPartyCaption(), hudManager.OnPartyPokerDynamicHandReceived).Start();
            Workflow.RegisterInstance<IActionHitsStatRanges>(new ActionHitsRanges());
        }
    }
}
