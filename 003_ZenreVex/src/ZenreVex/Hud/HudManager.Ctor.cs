using System;
using System.Collections.Generic;
using Common;
using ZenreVex.Database;
using ZenreVex.Import;
using static Common.Workflow;

namespace ZenreVex.Hud
{
    public partial class HudManager
    {
        /// <summary>
        /// A HUD per table: shown for each auto imported hand (and the dynamic hands the room helpers hand in);
        /// where the user moves a HUD's elements is kept in ConfigHudDeltas.
        /// </summary>
        public HudManager(IFindTable tableFinder)
        {
            this.tableFinder = tableFinder;
            TableHudManagers = new Dictionary<IntPtr, TableHudManager>();
            syncRoot = new object();
            handledGameNumbers = new HashSet<long>();
            regHelper = Workflow.Get<IRegHelper>();

            EventAggregator.GetEvent<HandAutoImported>().Subscribe(HandleHandAutoImported);
            EventAggregator.GetEvent<StatPageItemMovedInHud>().Subscribe(OnStatPageItemMoved);
            EventAggregator.GetEvent<HudMenuMoved>().Subscribe(OnHudMenuMoved);
            EventAggregator.GetEvent<ShowdownSeatViewMoved>().Subscribe(OnShowdownSeatViewMoved);
            EventAggregator.GetEvent<ShowdownBoardViewMoved>().Subscribe(OnShowdownBoardViewMoved);
        }
    }
}
