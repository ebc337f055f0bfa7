using System.Collections;
using System.Collections.Generic;
using ZenreVex.Model;
using ZenreVex.Poker;
using System.Runtime.CompilerServices;

namespace ZenreVex
{
    public partial class FilterCheckProxy
    {
        #region Properties
        public Filter BaseFilter;

        public int FilterGroupId;
        public FilterGroup FilterGroup;
        public ushort FilterGroupShortId;
        public List<ushort> FilterGroupsShortIds;
        public List<ushort> BoardGroupsShortIds;
        public List<StreetInFilter> StreetActions;

        public ActionTypes? LastHerosActionTypeInFilter;

        public List<BetSizingOption> BetSizingOptions;
        public Positions PlayersPosition;

        public Streets? LastActionStreet;

        public Streets? LastHandSrengthStreet;

        /// <summary>
        /// The last empty street on which the hand should be checked to match the last action
        /// </summary>
        public Streets? LastStreet;

        public bool IsPreflopFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (LastActionStreet == Streets.Preflop)
                    return LastActionStreet.HasValue;
	
                return false;
            }
        }

        public bool RequireKnownHand;
        public bool VsHeroFilter;

        /// <summary>
        /// Flag to identify filter with empty preflop range
        /// </summary>
        public bool IsEmptyPreflopRange;

        /// <summary>
        /// If the preflop range is full(1326 hands), it must not be checked
        /// </summary>
        public bool IsJustFullPreflopRange;

        public bool IsFullPreflopRange;

        /// <summary>
        /// Preflop range real card mask
        /// </summary>
        public BitArray PreflopRangeMask;

        /// <summary>
        /// Contains the range of hand strength. If null, we don't have to check hand strength.
        /// </summary>
        public HandStrengthFilter HandStregthInFilter;

        public HandStrengthProxy HandStrengthProxy;

        public bool HasHandStrengthConditions;

        public bool UsesPlayersIds;



        #endregion
    }
}
