/*
 * Holds the saved display settings of the hand view. These are colour strings for each table
 * position and card suit, font sizes, and flags that place the pot, group and action text around
 * the board. protobuf-net writes each member marked with ProtoMember under its tag number, so a
 * tag must keep its number once data has been saved. One lazily loaded instance is shared through
 * I. The two lookup methods turn a position or a suit into the matching colour string.
 */
using Common;
using ZenreVex.Poker;
using ProtoBuf;
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Config
{
    [Serializable]
    [ProtoContract]
    [Config]
    [ViewModel(typeof(ConfigHandViewViewModel))]
    public class ConfigHandView : SingleFileObject<ConfigHandView>
    {
        static ConfigHandView _instance;

        [ProtoMember(1)] public string BackgroundColor;
        [ProtoMember(2)] public string SeparatorColor { get; set; }
        [ProtoMember(3)] public string UtgColor;
        [ProtoMember(4)] public string Utg1Color;
        [ProtoMember(5)] public string Utg2Color;
        [ProtoMember(6)] public string MpColor;
        [ProtoMember(7)] public string Mp1Color;
        [ProtoMember(8)] public string Mp2Color;
        [ProtoMember(9)] public string COColor;
        [ProtoMember(10)] public string BtnColor;
        [ProtoMember(11)] public string SBColor;
        [ProtoMember(12)] public string BBColor;
        [ProtoMember(13)] public string HeartsColor;
        [ProtoMember(14)] public string DiamondsColor;
        [ProtoMember(15)] public string SpadesColor;
        [ProtoMember(16)] public string ClubsColor;
        [ProtoMember(17)] public string PotColor;
        [ProtoMember(18)] public string InfoColor;
        [ProtoMember(19)] public string GroupColor;
        [ProtoMember(20)] public string ActionSeparator { get; set; }
        [ProtoMember(21)] public bool AmountInDollars;
        /// <summary>
        /// IsRequired makes protobuf-net write this flag even when it is false, where a plain
        /// member at its default value would be left out of the stored data.
        /// </summary>
        [ProtoMember(22, IsRequired = true)] public bool AmountInBB;
        [ProtoMember(23)] public bool ToNotShowAmount;
        [ProtoMember(24)] public bool IsSpaceInAction;
        [ProtoMember(25)] public double ActionFontSize;
        [ProtoMember(26)] public double PotFontSize;
        [ProtoMember(27)] public double GroupFontSize;
        [ProtoMember(28)] public double InfoFontSize;
        [ProtoMember(29, IsRequired = true)] public bool IsAllActionInOneRow;
        [ProtoMember(30)] public bool IsOneActionRoundInOneRow;
        [ProtoMember(31)] public bool IsEveryActionInOneRow;
        [ProtoMember(32)] public bool IsPotUnderBoardCards;
        [ProtoMember(33)] public bool IsPotInScopes;
        [ProtoMember(34)] public bool IsGroupAboveBoardCards;
        [ProtoMember(35, IsRequired = true)] public bool IsHerosActionBold;
        [ProtoMember(36)] public double HerosActionFontSize;
        [ProtoMember(37)] public bool IsPotAboveBoardCards;
        [ProtoMember(38)] public bool IsGroupUnderBoardCards;
        [ProtoMember(39)] public string CardsAbbreviationForeground;
        [ProtoMember(40)] public bool ShowBlindsLevelBeforeCards;
        [ProtoMember(41, IsRequired = true)] public bool ShowAnte;
        [ProtoMember(42, IsRequired = true)] public bool AutoReplay;
        [ProtoMember(43)] public double CardsWidth;
        [ProtoMember(44)] public bool ShowEffStacksize;
        [ProtoMember(45)] public double StacksizeFontSize;

        // not serialized:
        public double CardLeftMargin;
        public double ActionLeftMargin;
        public double PreflopActionMinWidth;
        public double PotLeftMargin;

        
        /// <summary>
        /// The first call builds a new object, runs Load on it and caches what Load returns. Later
        /// calls return that cached object.
        /// </summary>
        public static ConfigHandView I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _instance ?? (_instance = new ConfigHandView().Load());
        }

        /// <summary>
        /// True only when neither board placement flag is set. If IsGroupAboveBoardCards is true,
        /// for example, the result is false whatever IsGroupUnderBoardCards holds.
        /// </summary>
        public bool IsGroupToTheLeftOfCards =>
            IsGroupAboveBoardCards == false && IsGroupUnderBoardCards == false;

        
        /// <summary>
        /// Maps a seat to its action colour string. Each of the ten handled positions returns its
        /// own field, and any other position value throws NotImplementedException, so a new
        /// position needs a case here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetActionForeground(Positions position)
        {
            switch (position)
            {
                case Positions.BTN:
                    return BtnColor;
                case Positions.SB:
                    return SBColor;
                case Positions.BB:
                    return BBColor;
                case Positions.UTG:
                    return UtgColor;
                case Positions.UTG1:
                    return Utg1Color;
                case Positions.UTG2:
                    return Utg2Color;
                case Positions.MP:
                    return MpColor;
                case Positions.MP1:
                    return Mp1Color;
                case Positions.MP2:
                    return Mp2Color;
                case Positions.CO:
                    return COColor;
                default:
                    throw new NotImplementedException();
            }
        }

        
        /// <summary>
        /// Checks Clubs, Hearts, Spades and Diamonds in turn; a suit value matching none of them
        /// throws NotImplementedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCardBackground(Suits suit)
        {
            if (suit == Suits.Clubs)
            {
                return ClubsColor;
            }

            if (suit == Suits.Hearts)
            {
                return HeartsColor;
            }

            if (suit == Suits.Spades)
            {
                return SpadesColor;
            }

            if (suit == Suits.Diamonds)
            {
                return DiamondsColor;
            }

            throw new NotImplementedException();
        }
    }
}
