/*
 * Holds an old protobuf-serialized bet-sizing configuration: a list of BetSizingOption entries and
 * a flag named DoNotCalculateBetSizingStats. Default builds a preset list, the GetOptions
 * overloads filter that list by action type and hand stage, and GetAnalogueOptions widens one
 * action type to its analogue types. Convert hands the whole object to FilterConverter to produce
 * the ZenreVex.Config form.
 */
using CalsaLia.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public partial class ConfigBetSizing : IEquatable<ConfigBetSizing>, IOldConvert<ZenreVex.Config.ConfigBetSizing>
    {
        /// <summary>
        /// Protobuf tags 1 and 2 identify these fields in stored data, so changing a tag number
        /// stops existing data from mapping back onto the field.
        /// </summary>
        [ProtoMember(1)]
        public List<BetSizingOption> BetSizingOptions;

        [ProtoMember(2)]
        public bool DoNotCalculateBetSizingStats;

        /// <summary>
        /// Neither reads nor changes this instance; it returns a new object with twelve options
        /// (four BET, two RAISE, three CALL, three FOLD) and leaves DoNotCalculateBetSizingStats
        /// false.
        /// </summary>
        public ConfigBetSizing Default()
        {
            return new ConfigBetSizing()
            {
                BetSizingOptions = new List<BetSizingOption>()
                {
                    new BetSizingOption()
                    {
                        // IdShort restarts at 1 within each action type, so it only tells options
                        // apart together with ActionType and HandStage. Only the last option sets
                        // HandStage; the rest keep the enum's default value.
                        Description = "Overbet",
                        ActionType = ActionTypes.BET,
                        AmountRange = new Range(1,double.MaxValue),
                        IdShort = 1
                    },

                    new BetSizingOption()
                    {
                        Description = "0.8-1 pot",
                        ActionType = ActionTypes.BET,
                        AmountRange = new Range(0.8, 1),
                        IdShort = 2
                    },
                    new BetSizingOption()
                    {
                        Description = "0.4-0.6 pot",
                        ActionType = ActionTypes.BET,
                        AmountRange = new Range(0.4, 0.6),
                        IdShort = 3
                    },
                    new BetSizingOption()
                    {
                        Description = "≤0.25 pot",
                        ActionType = ActionTypes.BET,
                        AmountRange = new Range(0, 0.25),
                        IdShort =4
                    },
                    new BetSizingOption()
                    {
                        Description = "Min Raise",
                        ActionType = ActionTypes.RAISE,
                        AmountRange = new Range(1, 2.0),
                        ToPot = false,
                        ToPrevAction = true,
                        IdShort =1,
                        NotAllin = true

                    },

                    new BetSizingOption()
                    {
                        Description = "Call vs overbet",
                        ActionType = ActionTypes.CALL,
                        AmountRange = new Range(1,double.MaxValue),
                        IdShort = 1,
                        StacksizeToXRange = Range.ZeroToInf
                    },
                    new BetSizingOption()
                    {
                        Description = "Call vs bet 0.75-1 pot",
                        ActionType = ActionTypes.CALL,
                        AmountRange = new Range(0.75, 1),
                        IdShort = 2,
                        StacksizeToXRange = Range.ZeroToInf
                    },
                    new BetSizingOption()
                    {
                        Description = "Call vs bet ≤0.6 pot",
                        ActionType = ActionTypes.CALL,
                        AmountRange = new Range(0, 0.6),
                        IdShort =3,
                        StacksizeToXRange = Range.ZeroToInf
                    },
                    new BetSizingOption()
                    {
                        Description = "Fold vs bet ≤pot",
                        ActionType = ActionTypes.FOLD,
                        AmountRange = new Range(1,double.MaxValue),
                        IdShort = 1,
                        StacksizeToXRange = Range.ZeroToInf
                    },
                    new BetSizingOption()
                    {
                        Description = "Fold vs bet 0.75-1 pot",
                        ActionType = ActionTypes.FOLD,
                        AmountRange = new Range(0.75, 1),
                        IdShort = 2,
                        StacksizeToXRange = Range.ZeroToInf
                    },
                    new BetSizingOption()
                    {
                        Description = "Fold vs bet ≤0.6 pot",
                        ActionType = ActionTypes.FOLD,
                        AmountRange = new Range(0, 0.6),
                        IdShort =3,
                        StacksizeToXRange = Range.ZeroToInf
                    },
                    new BetSizingOption()
                    {
                        Description = "Raise 2-2.5x",
                        HandStage = HandStage.PreFlop,
                        ActionType = ActionTypes.RAISE,
                        AmountRange = new Range(2, 2.5),
                        IdShort = 1,
                        ToPot = false,
                        ToPrevAction = true,
                        NotAllin = true
                    }
                }
            };
        }


        /// <summary>
        /// The result is a deferred LINQ query over BetSizingOptions, so list changes made before
        /// enumeration show up in it. A null list makes the call throw ArgumentNullException. Both
        /// action type and hand stage must match exactly: with the defaults, (RAISE, PreFlop)
        /// yields "Raise 2-2.5x", and "Min Raise" only if its unset HandStage equals PreFlop.
        /// </summary>
        public IEnumerable<BetSizingOption> GetOptions(ActionTypes actionType, HandStage handStage)
        {
            return this.BetSizingOptions.Where(x => x.ActionType == actionType && x.HandStage == handStage);
        }

        /// <summary>
        /// Same deferred filter as the overload above, but it keeps every action type for the given
        /// stage.
        /// </summary>
        public IEnumerable<BetSizingOption> GetOptions(HandStage handStage)
        {
            return this.BetSizingOptions.Where(x => x.HandStage == handStage);
        }

        /// <summary>
        /// For each type from GetAnalogActionTypes it calls GetOptions with the same hand stage and
        /// flattens the results, keeping the order in which those types are returned.
        /// </summary>
        public IEnumerable<BetSizingOption> GetAnalogueOptions(ActionTypes actionType, HandStage handStage)
        {
            return actionType.GetAnalogActionTypes().SelectMany(x => this.GetOptions(x, handStage));
        }


        /// <summary>
        /// All the conversion work lives in FilterConverter.ConvertConfigBetSizing; this method
        /// adds nothing of its own.
        /// </summary>
        public ZenreVex.Config.ConfigBetSizing Convert()
        {
            return FilterConverter.ConvertConfigBetSizing(this);
        }
    }
}
