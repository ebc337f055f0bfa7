/*
 * Holds saved display settings for the postflop diagram, together with a list of filter-group ids
 * for each street. The shared instance is loaded on first access. GetPostflopGroups returns one
 * street's list, and GetAllActiveGroups merges all three. Default builds a fresh instance whose
 * group lists come from matching fixed lowercase filter names to filter-group ids in the
 * filter-group repository; any name with no match is logged and skipped.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using ZenreVex.Config.Postflop_Diagram;

namespace ZenreVex.Config
{
    [Serializable]
    [ProtoContract]
    [Config]
    [AutoView]
    [ViewModel(typeof(ConfigPostflopDiagramViewModel))]
    public partial class ConfigPostflopDiagram : SingleFileObject<ConfigPostflopDiagram>, IHasDefault<ConfigPostflopDiagram>
    {
        static ConfigPostflopDiagram _instance;
        [ProtoMember(1)] public bool IsVertical;
        [ProtoMember(2)] public bool ShowPercents;
        [ProtoMember(3)] public bool ShowHandsCount;
        [ProtoMember(4)] public bool ShowWeakHandsPercent;
        [ProtoMember(5)] public bool IndicatorsHasEqualSizes;
        [ProtoMember(6)] public bool DivideValuesByWtsd;

        /// <summary>
        /// When Default builds these lists, their order follows its name lists, minus any names
        /// that were not found.
        /// </summary>
        [ProtoMember(7)] [AutoView(IsIngored = true)] public List<int> FlopGroups;
        [ProtoMember(8)] [AutoView(IsIngored = true)] public List<int> TurnGroups;
        [ProtoMember(9)] [AutoView(IsIngored = true)] public List<int> RiverGroups;

        [ProtoMember(10)] public double HandsCountFontSize;
        [ProtoMember(11)] public double WeakHandsPercentFontSize;

        /// <summary>
        /// This field is static and has no ProtoMember tag, so every instance shares it and it is
        /// not written to the saved file.
        /// </summary>
        public static Brush RestrictedDiagramTextForegound = Brushes.White;
        /// <summary>
        /// The first read creates an instance, calls Load and caches the result; later reads return
        /// that cached instance.
        /// </summary>
        public static ConfigPostflopDiagram I => _instance ?? (_instance = new ConfigPostflopDiagram().Load());

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> GetPostflopGroups(Streets street)
        {
            if (street == Streets.Flop)
            {
                return FlopGroups;
            }

            if (street == Streets.Turn)
            {
                return TurnGroups;
            }

            if (street == Streets.River)
            {
                return RiverGroups;
            }

            // Any Streets value other than flop, turn or river reaches this throw, so callers must
            // pass one of those three.
            throw new ArgumentException("Getting postflop groups for non potstlop street");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<int> GetAllActiveGroups()
        {
            // The union is evaluated lazily and removes duplicates. If any of the three lists is
            // null, Union throws ArgumentNullException as soon as this is called.
            return FlopGroups.Union(TurnGroups).Union(RiverGroups);
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigPostflopDiagram Default()
        {
            var flopFilterNames = new List<string>
            {
                "group flop overs kq, kj, qj",
                "group flop trash",
                "group flop ak, aq, aj",
                "group flop ahigh",
                "group flop gutshot",
                "group flop draw",
                "group flop pair + draw",
                "group flop low pp",
                "group flop lp",
                "group flop mp",
                "group flop tpwk",
                "group flop tpgk",
                "group flop overpair",
                "group flop set",
                "group flop 2pair+",
            };
            
            var turnFilterNames = new List<string>
            {
                "group turn overs kq, kj, qj",
                "group turn trash",
                "group turn overs ak, aq, aj",
                "group turn ahigh",
                "group turn gutshot",
                "group turn draw",
                "group turn draw + pair",
                "group turn lp",
                "group turn mp",
                "group turn tpwk",
                "group turn tpgk",
                "group turn overpair",
                "group turn set",
                "group turn 2pair+",
            };
            
            var riverFilterNames = new List<string>
            {
                "group river missed overs",
                "group river missed trash",
                "group river ahigh",
                "group river missed draw",
                "group river lp",
                "group river mp",
                "group river tpwk",
                "group river tptk",
                "group river overpair",
                "group river set",
                "group river 2pair+",
            };

            // Only the three group lists are set here; the boolean flags and font sizes keep their
            // type defaults of false and 0.
            return new ConfigPostflopDiagram
            {
                FlopGroups = GetFilterIds(flopFilterNames).ToList(),
                TurnGroups = GetFilterIds(turnFilterNames).ToList(),
                RiverGroups = GetFilterIds(riverFilterNames).ToList(),
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<int> GetFilterIds(List<string> filtersNames)
        {
            // The repository is fetched through Workflow on every call, and Default makes three
            // such calls.
            var repo = Workflow.Get<Repository<Model.FilterGroup>>();
            foreach (var filterName in filtersNames)
            {
                // The filter's name is lowercased before it is compared, because the names passed
                // in are already lowercase. A group whose filter lookup returns null never
                // matches, thanks to the null-conditional. If several groups share a name, the
                // first one in the repository wins.
                var filterGroup = repo.ListObjects.FirstOrDefault(x => MultyEntityExtensions.GetFilter(x.FilterId)?.Name.ToLower() == filterName);
                if (filterGroup == null)
                {
                    Common.LogSessions.Main.LogError($"FilterGroup with filter's name \"{filterName}\" not found");
                    // A missing name yields no id, so the result can be shorter than the name
                    // list, while the other ids keep their order.
                    continue;
                }

                // This is a lazy iterator, so no lookup or log runs until the sequence is
                // enumerated; ToList in Default forces that.
                yield return filterGroup.Id;
            }
        }
    }
}
