/*
 * Declares protobuf-net contracts for poker hand filters. A Filter groups street options, group
 * ids, a hand-strength filter, hand options, bet sizing and a BuildStatRules object, and
 * ActionInFilter describes one action with its numeric parameters, positions and FilterStatRange
 * limits. BuildStatRules turns its boolean options into summary flags by combining them.
 * GetOptions uses reflection to read ActionParAttribute metadata attached to enum fields. Apart
 * from those flags, the constructor defaults and the board-mask check, the types only hold data.
 */
using CalsaLia.Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public partial class ActionInFilter
    {
        [ProtoMember(1)]
        public ActionTypes Type;

        [ProtoMember(2)]
        public Dictionary<ActionParameters, double> Pars;

        [ProtoMember(3)]
        public bool IsHerosAction;

        /// <summary>
        /// IsRequired makes protobuf-net always write this value, even when it equals the member's
        /// default, so a stored ALL_POSITIONS or zero is kept explicitly.
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public Positions Positions;

        [ProtoMember(5)]
        public List<FilterStatRange> StatRanges;

        [ProtoMember(6)]
        public bool IsStatRangesAppliedToLeftVillains;

        /// <summary>
        /// Every collection starts non-null, so a caller can add parameters or stat ranges without
        /// checking for null first.
        /// </summary>
        public ActionInFilter(ActionTypes type,bool isHerosAction, Dictionary<ActionParameters, double> pars = null)
        {
            Pars = new Dictionary<ActionParameters, double>();
            Positions = Positions.ALL_POSITIONS;
            StatRanges = new List<FilterStatRange>();
            Type = type;
            IsHerosAction = isHerosAction;
            if (pars != null)
            {
                // The instance keeps the caller's dictionary object itself rather than copying its
                // entries, so later changes through either reference are seen by both.
                this.Pars = pars;
            }
        }

    }

    [AttributeUsage(AttributeTargets.Field)]
    public partial class ActionParAttribute : Attribute
    {
        public string EnglishDescription { get; set; }
        public int Importance { get; set; }

        public bool IsBoolValue { get; set; }

        public bool IsLeftRange { get; set; }

        public bool IsRightRange { get; set; }

        public string RussianDescription { get; set; }
    }

    public static class ActionParametersExt
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActionParAttribute GetOptions<T>(this T par)
        {
            // The enum value's ToString result is used as a field name on its type, and the
            // attributes declared directly on that field are read. For a member carrying
            // ActionParAttribute, the first such attribute is returned. For a member without one,
            // the method returns null.
            var descr =
                (ActionParAttribute[])typeof(T).GetField(par.ToString()).GetCustomAttributes(typeof(ActionParAttribute), false);
            if (descr != null && descr.Length > 0)
                return descr[0];
            return null;
        }
    }

    [ProtoContract]
    public class BuildStatRules
    {
        [ProtoMember(1)]
        [MultiLangDescription("Caclulate only hands count hited filter", "Считать только кол-во рук, попавших под фильтр")]
        public bool CalculateOnlyHandsCount;

        [ProtoMember(2)]
        [MultiLangDescription("Calculate amount won / 100", "Считать Amount Won на 100 рук")]
        public bool CalculateAmountWonPer100Cases;

        [ProtoMember(3)]
        [MultiLangDescription("Calculate amount won in bb / 100", "Считать Amount Won на 100 рук в больших блайндах")]
        public bool CalculateAmountWonInBBPer100Cases;

        [ProtoMember(4)]
        [MultiLangDescription("Calculate Won Hand %", "Считать % выигрыша руки")]
        public bool CalculateWonHandPercent;

        [ProtoMember(5)]
        [MultiLangDescription("Calculate Went to SD %", "Считать % дохода до шоудауна")]
        public bool CalculateWentToShowdownPercent;

        [MultiLangDescription("Substitute opportunities by cases from another filter",
            "Заменять Oppotunities на Cases из другого фильтра")]
        [ProtoMember(6)]
        public bool GetOpportuniesFromAnotherFilter;

        [ProtoMember(7)]
        public int OpportunitiesFilterId;

        [ProtoMember(8)]
        [MultiLangDescription("Multiple stat value by another stat", "Умножить на другой стат")]
        public bool MultiplyStatValueByAnotherStat;

        /// <summary>
        /// Protobuf tags, not declaration order, define the wire format. This field uses tag 13
        /// even though it sits between tags 8 and 9, so changing a number would stop stored data
        /// from mapping back to the right field.
        /// </summary>
        [ProtoMember(13)]
        public int MultiplyingFilterId;

        [MultiLangDescription("Divide statvalue by another stat", "Разделить на другой стат")]
        [ProtoMember(9)]
        public bool DivideStatValueByAnotherStat;

        [ProtoMember(10)]
        public int DividingFilterId;

        [ProtoMember(11)]
        [MultiLangDescription("Multiple stat value by", "Умножить значение стата на")]
        public double MultipleStatValueBy;

        [MultiLangDescription("Build extra stat for last number of days",
           "Строить дополнительный стат за заданное кол-во последний дней")]
        [ProtoMember(12)]
        public int DaysToKeepExtraStat;

        [ProtoMember(14)]
        [MultiLangDescription("Calculate Won at SD %", "Считать % выигрыша на шоудауне")]
        public bool CalculateWonAtSDPercent;

        [ProtoMember(15)]
        [MultiLangDescription("Do not build second preflop diagram", "Не строить 2ю префлоп диаграмму")]
        public bool DoNotBuildSecondDiagram;

        public bool RequiresStatBuild
        {
            get
            {
                // Any one of these five options is enough to make this true.
                // CalculateWonAtSDPercent, DoNotBuildSecondDiagram and DaysToKeepExtraStat do not
                // affect it.
                return CalculateOnlyHandsCount || CalculateAmountWonPer100Cases
                       || CalculateAmountWonInBBPer100Cases || CalculateWentToShowdownPercent ||
                       CalculateWonHandPercent;
            }
        }

        public bool IsDefault
        {
            get
            {
                // Both 0 and 1 count as an unchanged multiplier. For example, with all flags false
                // and MultipleStatValueBy at 0 or 1 the result is true, while a multiplier of 2
                // makes it false. CalculateWonAtSDPercent and DaysToKeepExtraStat are not checked.
                return
                    !RequiresStatBuild
                    && !GetOpportuniesFromAnotherFilter
                    && !MultiplyStatValueByAnotherStat
                    && !DivideStatValueByAnotherStat
                   && (MultipleStatValueBy == 1 || MultipleStatValueBy == 0);
            }


        }

        public bool DoNotShowOpps
        {
            get
            {
                // Won-hand and went-to-showdown percentages are left out here, so those options
                // alone keep opportunities visible even though they make RequiresStatBuild true.
                return CalculateOnlyHandsCount || CalculateAmountWonPer100Cases ||
                       CalculateAmountWonInBBPer100Cases || GetOpportuniesFromAnotherFilter;
            }
        }

    }

    [Serializable]
    [ProtoContract]
    public partial class Filter : MultiEntity, ICopyable<Filter>
    {
        [ProtoMember(1)]
        public List<StreetFilterOptions> Streets { get; set; }

        [ProtoMember(2)]
        public List<int> GroupsIds { get; set; }

        [ProtoMember(7)]
        public List<int> BoardGroupsIds;

        [ProtoMember(3)]
        public HandStrengthFilter HandStregth { get; set; }

        [ProtoMember(4)]
        public Dictionary<HandOptionParameters, double> HandOptions { get; set; }

        [ProtoMember(5)]
        public string Description { get; set; }

        [ProtoMember(6)]
        public bool IsAutoDescription { get; set; }

        [ProtoMember(9)]
        public BuildStatRules BuildStatRules;

        /// <summary>
        /// These three flags are required, so false is also written to the stream instead of being
        /// omitted as a default.
        /// </summary>
        [ProtoMember(10, IsRequired = true)]
        public bool IsPostflopDiagramGroupsDefault;

        [ProtoMember(11, IsRequired = true)]
        public bool IsBoardGroupsDefault;

        [ProtoMember(12, IsRequired =true)]
        public bool IsBetSizingGroupsDefault;

        [ProtoMember(13)]
        public ConfigBetSizing BetSizing;
    }

    [ProtoContract]
    public class FilterStatRange
    {
        [ProtoMember(1)]
        public int FilterId;
        [ProtoMember(2)]
        public Range Range;
        [ProtoMember(3)]
        public int MinOpportuniesCount;
    }

    /// <summary>
    /// IgnoreListHandling makes protobuf-net serialize this class as an ordinary message through
    /// its members, not as a collection.
    /// </summary>
    [ProtoContract(IgnoreListHandling = true)]
    public class HandStrengthFilterCell
    {
        /// <summary>
        /// Being nullable, this can record that no street is chosen, which differs from the enum's
        /// zero value.
        /// </summary>
        [ProtoMember(1)]
        public Streets? HandValueStreet { get; set; }
        [ProtoMember(2)]
        public HandValues HandValueMask { get; set; }
        [ProtoMember(3)]
        public FlopBoard FlopBoardMask { get; set; }

        [ProtoMember(4)]
        public TurnBoard TurnBoardMask { get; set; }

        [ProtoMember(5)]
        public RiverBoard RiverBoardMask { get; set; }

        public bool RequeresBoardHit
        {
            // A board hit is required when any of the three masks compares greater than zero. For
            // example, FlopBoardMask 0 with a positive TurnBoardMask gives true, while all three
            // at 0 gives false.
            get { return FlopBoardMask > 0 || TurnBoardMask > 0 || RiverBoardMask > 0; }
        }
    }
}
