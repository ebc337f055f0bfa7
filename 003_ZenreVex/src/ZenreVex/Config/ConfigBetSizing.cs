using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Config
{
    [ConfigAttribute]
    [ProtoContract]
    [ViewModelAttribute(typeof(ConfigBetSizingViewModel))]
    public partial class ConfigBetSizing : SingleFileObject<ConfigBetSizing>, IEquatable<ConfigBetSizing>, IHasDefault<ConfigBetSizing>
    {
        private static ConfigBetSizing singleton;
        public static ConfigBetSizing I => singleton ?? (singleton = new ConfigBetSizing().Load());

        /// <summary>
        /// Protobuf tag 1. Tag numbers identify fields in saved files, so changing a number would
        /// stop existing files from mapping back onto this member. The order of the list matters to
        /// Equals.
        /// </summary>
        [ProtoMember(1)]
        public List<BetSizingOption> BetSizingOptions;

        /// <summary>
        /// Protobuf tag 2. Within this class it is only stored and compared in Equals; no method
        /// here reads it.
        /// </summary>
        [ProtoMember(2)]
        public bool DoNotCalculateBetSizingStats;
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(ConfigBetSizing other)
        {
            // SequenceEqual compares the two lists pair by pair, in order, using
            // Common.EqualityComparer. Lists of different length are unequal, and so are lists
            // holding the same options in a different order. The flag must match as well.
            return BetSizingOptions.SequenceEqual(other.BetSizingOptions, new Common.EqualityComparer<BetSizingOption>())
                   && DoNotCalculateBetSizingStats == other.DoNotCalculateBetSizingStats;
        }
        
        /// <summary>
        /// Implements IHasDefault. It ignores the state of the instance it is called on and returns
        /// a new object on every call, so callers can change the result without affecting I.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigBetSizing Default()
        {
            // None of the first thirteen options sets HandStage, so they keep the enum's default
            // value. GetOptions therefore returns them only when that default stage is requested.
            // Only the last option is tied to Preflop explicitly.
            return new ConfigBetSizing
                   {
                       BetSizingOptions = new List<BetSizingOption>()
                                          {
                                              new BetSizingOption
                                              {
                                                  // The bet ranges step down from the open-ended
                                                  // overbet above 1.001 to 0–0.26; for example, a
                                                  // value of 0.7 lies inside only the 0.6–0.799 option
                                                  // (IdShort 3). The two raise options (IdShort 7 and
                                                  // 14) set ToPot false, ToPrevAction true and
                                                  // NotAllin true. The call and fold options add
                                                  // StacksizeToXRange as Range.ZeroToInf. IdShort runs
                                                  // from 1 to 14 with no repeats.
                                                  Description = "Overbet",
                                                  ActionType = ActionTypes.Bet,
                                                  AmountRange = new Range(1.001, double.PositiveInfinity),
                                                  IdShort = 1
                                              },
                                              new BetSizingOption
                                              {
                                                  Description = "0.8-1 pot",
                                                  ActionType = ActionTypes.Bet,
                                                  AmountRange = new Range(0.8, 1),
                                                  IdShort = 2
                                              },
                                              new BetSizingOption
                                              {
                                                  Description = "0.6-0.8 pot",
                                                  ActionType = ActionTypes.Bet,
                                                  AmountRange = new Range(0.6, 0.799),
                                                  IdShort = 3
                                              },
                                              new BetSizingOption
                                              {
                                                  Description = "0.4-0.6 pot",
                                                  ActionType = ActionTypes.Bet,
                                                  AmountRange = new Range(0.4, 0.599),
                                                  IdShort = 4
                                              },
                                              new BetSizingOption()
                                              {
                                                  Description = "0.25-0.4 pot",
                                                  ActionType = ActionTypes.Bet,
                                                  AmountRange = new Range(0.261, 0.399),
                                                  IdShort = 5
                                              },
                                              new BetSizingOption()
                                              {
                                                  Description = "≤0.25 pot",
                                                  ActionType = ActionTypes.Bet,
                                                  AmountRange = new Range(0, 0.26),
                                                  IdShort = 6
                                              },

                                              new BetSizingOption
                                              {
                                                  Description = "Min Raise",
                                                  ActionType = ActionTypes.Raise,
                                                  AmountRange = new Range(1, 2),
                                                  ToPot = false,
                                                  ToPrevAction = true,
                                                  IdShort = 7,
                                                  NotAllin = true
                                              },

                                              new BetSizingOption
                                              {
                                                  Description = "Call vs overbet",
                                                  ActionType = ActionTypes.Call,
                                                  AmountRange = new Range(1.001, double.PositiveInfinity),
                                                  IdShort = 8,
                                                  StacksizeToXRange = Range.ZeroToInf
                                              },
                                              new BetSizingOption
                                              {
                                                  Description = "Call vs bet 0.75-1 pot",
                                                  ActionType = ActionTypes.Call,
                                                  AmountRange = new Range(0.75, 1),
                                                  IdShort = 9,
                                                  StacksizeToXRange = Range.ZeroToInf
                                              },
                                              new BetSizingOption
                                              {
                                                  Description = "Call vs bet ≤0.6 pot",
                                                  ActionType = ActionTypes.Call,
                                                  AmountRange = new Range(0, 0.6),
                                                  IdShort = 10,
                                                  StacksizeToXRange = Range.ZeroToInf
                                              },

                                              new BetSizingOption
                                              {
                                                  Description = "Fold vs overbet",
                                                  ActionType = ActionTypes.Fold,
                                                  AmountRange = new Range(1.001, double.PositiveInfinity),
                                                  IdShort = 11,
                                                  StacksizeToXRange = Range.ZeroToInf
                                              },
                                              new BetSizingOption
                                              {
                                                  Description = "Fold vs bet 0.75-1 pot",
                                                  ActionType = ActionTypes.Fold,
                                                  AmountRange = new Range(0.75, 1),
                                                  IdShort = 12,
                                                  StacksizeToXRange = Range.ZeroToInf
                                              },
                                              new BetSizingOption
                                              {
                                                  Description = "Fold vs bet ≤0.6 pot",
                                                  ActionType = ActionTypes.Fold,
                                                  AmountRange = new Range(0, 0.6),
                                                  IdShort = 13,
                                                  StacksizeToXRange = Range.ZeroToInf
                                              },
                                              new BetSizingOption()
                                              {
                                                  Description = "Raise 2-2.5x",
                                                  HandStage = HandStage.Preflop,
                                                  ActionType = ActionTypes.Raise,
                                                  AmountRange = new Range(2, 2.5),
                                                  IdShort = 14,
                                                  ToPot = false,
                                                  ToPrevAction = true,
                                                  NotAllin = true
                                              },
                                          }
                   };
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<BetSizingOption> GetOptions(ActionTypes actionType, HandStage handStage)
        {
            // Where is deferred: BetSizingOptions is read each time the result is enumerated, so
            // options added or removed after the call still show up. Changing the list while the
            // result is being enumerated makes List throw. An option matches only when both its
            // action type and its hand stage are equal to the arguments; its amount range plays no
            // part here.
            return BetSizingOptions.Where(x => x.ActionType == actionType && x.HandStage == handStage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<BetSizingOption> GetOptions(HandStage handStage)
        {
            // The same deferred filter, but by stage alone, so options of every action type for
            // that stage come back in list order.
            return BetSizingOptions.Where(x => x.HandStage == handStage);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<BetSizingOption> GetAnalogueOptions(ActionTypes actionType, HandStage handStage)
        {
            // For each type that GetAnalogActionTypes yields, in that order, GetOptions runs for
            // the same stage and the results are joined into one sequence. Nothing is
            // de-duplicated. If no analogue types are returned, the result is empty.
            return actionType.GetAnalogActionTypes().SelectMany(x => GetOptions(x, handStage));
        }
    }
}
