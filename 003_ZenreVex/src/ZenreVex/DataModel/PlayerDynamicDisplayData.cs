/*
 * Per-player hand state: the current street, players left, preflop action flags, the set of
 * display filter ids hit and effective stacks at first action in BB and M. Equals compares two
 * snapshots across these fields. Log writes every field, plus the names of the hit filters, to a
 * SmartInspect viewer context.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using Gurock.SmartInspect;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataModel
{
    public class PlayerDynamicDisplayData : IEquatable<PlayerDynamicDisplayData>
    {
        public NicknameRoom Player;
        public Streets CurrentStreet;

        public int PlayersLeftCount;
        public bool IsFolded;
        public bool IsHeroFolded;
        public bool OpenRaisedPreflop;
        public bool CalledOpenRaisePreflop;
        public bool Did3betPreflop;
        public bool Called3betPreflop;
        public bool IsHeadsUpOnFlop;
        public HashSet<int> HitedDisplayFiltersIds;
        public double? EffStackOnFirstActionInBB;
        public double? EffStackOnFirstActionInM;
        public double? EffStackOnFirstActionAmongVpipedInBB;
        public double? EffStackOnFirstActionAmongVpipedInM;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(PlayerDynamicDisplayData other)
        {
            // Player is not compared, and the nullable stacks go through IsAlmostEqual rather than
            // ==. The filter sets must match both ways: this {1,2} against other {1,2,3} passes
            // the first All check but fails the second, since 3 is missing here.
            return CurrentStreet == other.CurrentStreet
                && HitedDisplayFiltersIds.All(x => other.HitedDisplayFiltersIds.Contains(x))
                && other.HitedDisplayFiltersIds.All(IsHitedFilter)

                && EffStackOnFirstActionInBB.IsAlmostEqual(other.EffStackOnFirstActionInBB)
                && EffStackOnFirstActionInM.IsAlmostEqual(other.EffStackOnFirstActionInM)
                && EffStackOnFirstActionAmongVpipedInBB.IsAlmostEqual(other.EffStackOnFirstActionAmongVpipedInBB)
                && EffStackOnFirstActionAmongVpipedInM.IsAlmostEqual(other.EffStackOnFirstActionAmongVpipedInM)

                && PlayersLeftCount == other.PlayersLeftCount
                && IsFolded == other.IsFolded
                && IsHeroFolded == other.IsHeroFolded
                && OpenRaisedPreflop == other.OpenRaisedPreflop
                && CalledOpenRaisePreflop == other.CalledOpenRaisePreflop
                && Did3betPreflop == other.Did3betPreflop
                && Called3betPreflop == other.Called3betPreflop
                && IsHeadsUpOnFlop == other.IsHeadsUpOnFlop
                && HitedDisplayFiltersIds.Count == other.HitedDisplayFiltersIds.Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(InspectorViewerContext context)
        {
            context.StartGroup(Player.Nickname);
            // Reflection walks every public field, so a newly added field is logged with no change
            // here. HashSet<int> fields are skipped, and the filter set is written separately
            // below.
            foreach (FieldInfo field in typeof(PlayerDynamicDisplayData).GetFields())
            {
                if (field.FieldType != typeof(HashSet<int>))
                    context.AppendKeyValue(field.Name, field.GetValue(this));
            }

            if (HitedDisplayFiltersIds.Count == 0)
                context.AppendLine("HitedDisplayFiltersIds is empty");
            else
            {
                context.StartGroup("HitedDisplayFiltersIds");
                // Each id is resolved to its Filter entity, so the log shows filter names rather
                // than numbers.
                HitedDisplayFiltersIds.ForEach(x => context.AppendLine(x.GetEntity<Filter>().Name));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsHitedFilter(int x)
        {
            return HitedDisplayFiltersIds.Contains(x);
        }
    }
}
