/*
 * Persists user-set HUD element offsets as one shared config object that is loaded lazily. Lookups
 * and shifts use the first stored delta whose Hits test matches the parameters, and a shift either
 * moves that entry or adds a new one. Loading prunes entries whose element id no longer appears in
 * any HUD profile's stat pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;
using Newtonsoft.Json;

namespace ZenreVex.Hud
{
    [Serializable]
    public partial class ConfigHudDeltas : SingleFileObject<ConfigHudDeltas>
    {
        public List<HudUserDelta> HudUserDeltas;

        static ConfigHudDeltas instance;

        public static ConfigHudDeltas I
        {
            // The first access runs Load, so pruning happens before any lookup.
            get { return instance ?? (instance = new ConfigHudDeltas().Load()); }
        }

        public Point GetDelta(HudDeltaParams pars)
        {
            var userDelta = HudUserDeltas.FirstOrDefault(x => x.Hits(pars));
            if (userDelta != null)
            {
                return userDelta.Delta;
            }
            
            // No matching entry yields a zero offset.
            return default(Point);
        }

        public override ConfigHudDeltas Load()
        {
            var configHudDeltas = base.Load();
            configHudDeltas.RemoveUnusedDeltas();
            return configHudDeltas;
        }

        public void ShiftDelta(HudDeltaParams pars, Point delta)
        {
            var userDelta = HudUserDeltas.FirstOrDefault(x => x.Hits(pars));
            if (userDelta != null)
            {
                userDelta.Delta = userDelta.Delta.Shift(delta.X, delta.Y);
                return;
            }

            HudUserDeltas.Add(new HudUserDelta
            {
                Delta = delta,
                ElementGuid = pars.ElementGuid,
                GameType = pars.GameType,
                Room = pars.Room,
                SeatNmb = pars.SeatNmb,
                TableSize = pars.TableSize,
                IsReplayer = !ConfigReplayer.I.SynscronizeHUDWithRealGame && pars.IsReplayer,
                IsShownCards = pars.IsShownCards
            });
        }

        public void RemoveUnusedDeltas()
        {
            var activeGuids = global::Common.Workflow.Get<Repository<HudProfile>>().ListObjects.SelectMany(x => x.Popup.GetAllStatPageItems()).Select(x => x.IdInPage);
            // Entries with a SeatNmb of zero or less, or for shown cards, survive even when their
            // id is gone, and saving happens only if something was removed.
            if (HudUserDeltas.RemoveAll(x => !activeGuids.Contains(x.ElementGuid) && x.SeatNmb > 0 && !x.IsShownCards) > 0)
            {
                Save();
            }
        }
    }
}
