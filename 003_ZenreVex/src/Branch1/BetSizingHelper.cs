/*
 * Decides whether a poker action matches a bet-sizing option, either as the action actually taken
 * (ActionHitCase) or as one the player could have taken (ActionHitOpp). Both methods compare the
 * action type, the street and a size against the option's ranges. The size is measured in the unit
 * the option selects: a fraction of the pot, big blinds, M, or a multiple of the previous action.
 * For calls and all-ins, the size checked is that of the previous non-fold action, which is the
 * one being answered.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.ParseAndProcess;
using Range = ZenreVex.Common.Range;

namespace ZenreVex
{
    public static class BetSizingHelper
    {
        #region Action in Hand is considered as BS

        /// <summary>
        /// Matches only when the action's type equals the option's type exactly, then checks the
        /// amount and effective stack, each converted to the option's unit.
        /// </summary>
        public static bool ActionHitCase(ActionInHand actionInHand, BetSizingOption bsOption, PlayerInHand playerInHand)
        {
            if (bsOption.ActionType == ActionTypes.Call || bsOption.ActionType == ActionTypes.All_In)
            {
                // With no earlier non-fold action there is nothing being called, so a call or
                // all-in cannot match a sizing.
                if (actionInHand.PreviousNonFoldAction == null) return false;

                if (actionInHand.Type == bsOption.ActionType &&
                    actionInHand.Street.ToHandStage() == bsOption.HandStage &&
                    bsOption.AmountRange.Contains(GetAmountForBSCheck(actionInHand.PreviousNonFoldAction, bsOption), 0.001) &&
                    bsOption.StacksizeToXRange.Contains(GetStacksizeForBSCheck(actionInHand.PreviousNonFoldAction, bsOption), 0))
                {
                    // With IsAllin set, the sized action must be almost all-in. With NotAllin set,
                    // it must not be. If neither flag is set, any size within the ranges matches.
                    if (bsOption.IsAllin ? actionInHand.PreviousNonFoldAction.IsAlmostAllin : true)
                    {
                        if (bsOption.NotAllin)
                            return !actionInHand.PreviousNonFoldAction.IsAlmostAllin;
                        return true;
                    }
                }
                return false;
            }

            if (actionInHand.Type == bsOption.ActionType &&
                actionInHand.Street.ToHandStage() == bsOption.HandStage &&
                bsOption.AmountRange.Contains( GetAmountForBSCheck(actionInHand, bsOption), 0.001) &&
                bsOption.StacksizeToXRange.Contains(GetStacksizeForBSCheck(actionInHand, bsOption), 0.001))
            {
                if (bsOption.IsAllin ? actionInHand.IsAlmostAllin : true)
                {
                    if (bsOption.NotAllin)
                        return !actionInHand.IsAlmostAllin;
                    return true;
                }
            }
            return false;

        }
        #endregion

        #region opp can do like BS


        /// <summary>
        /// Tests the opportunity rather than the choice. The type only needs to be analogous to the
        /// option's type. For bets and raises, the whole range of amounts the player could have
        /// chosen is tested, not the amount actually put in.
        /// </summary>
        public static bool ActionHitOpp(ActionInHand actionInHand, BetSizingOption bsOption, PlayerInHand playerInHand, Hand hand)
        {
            switch (bsOption.ActionType)
            {
                case ActionTypes.Call:
                case ActionTypes.All_In:
                    {
                        if (actionInHand.PreviousNonFoldAction == null) return false;
                        if ((actionInHand.Type.IsAnalogueTo(bsOption.ActionType)) &&
                            actionInHand.Street.ToHandStage() == bsOption.HandStage &&
                            bsOption.AmountRange.Contains(GetAmountForBSCheck(actionInHand.PreviousNonFoldAction, bsOption), 0.001) &&
                            bsOption.StacksizeToXRange.Contains(GetStacksizeForBSCheck(actionInHand.PreviousNonFoldAction, bsOption), 0))
                        {
                            if (bsOption.IsAllin ? actionInHand.PreviousNonFoldAction.IsAlmostAllin : true)
                            {
                                if (bsOption.NotAllin)
                                    return !actionInHand.PreviousNonFoldAction.IsAlmostAllin;
                                return true;
                            }
                        }
                        return false;
                    }
                default:
                    {
                        if (actionInHand.Type.IsAnalogueTo(bsOption.ActionType) &&
                                actionInHand.Street.ToHandStage() == bsOption.HandStage)
                        {
                            // For example, a possible bet of 2 to 10 chips into a pot of 4, with
                            // ToPot set, becomes 0.5 to 2.5. An option range of 0.75 to 1 overlaps
                            // it, so this step passes.
                            if (GetPossibleAmountRange(actionInHand, bsOption, hand).Intersect(bsOption.AmountRange, 0.001) &&
                                    bsOption.StacksizeToXRange.Contains( GetStacksizeForBSCheck(actionInHand, bsOption), 0.001))
                            {
                                // A raise option also needs a raise to have been legal at this
                                // point in the hand.
                                if (bsOption.ActionType == ActionTypes.Raise)
                                        return actionInHand.IsRaisePossible;
                                else
                                    return true;
                            }
                        }
                        return false;
                    }
            }
        }
        #endregion


        /// <summary>
        /// With ToPot set, the effective stack is divided by the pot before the action, so 300
        /// behind a pot of 100 gives 3.
        /// </summary>
        private static double GetStacksizeForBSCheck(ActionInHand a, BetSizingOption b)
        {
            if (b.ToPot)
                return a.EffStacksize / a.PotBeforeAction;
            if (b.InBB)
                return a.EffStacksizeInBB;
            if (b.InM)
                return a.EffStacksizeInM;
            if (b.ToPrevAction)
                return a.EffStacksizeToPrevAction;
            // Reached only when none of the four unit flags is set on the option.
            throw new ArgumentException("wrong stacksize type");
        }

        private static double GetAmountForBSCheck(ActionInHand a, BetSizingOption b)
        {
            if (b.ToPot)
                return a.AmountToPot;
            if (b.InBB)
                return a.AmountEffInBB;
            if (b.InM)
                return a.AmountEffInM;
            if (b.ToPrevAction)
                return a.AmountToPrevAction;
            throw new ArgumentException("wrong amount type");
        }



        /// <summary>
        /// Builds the range of amounts available for the option's action type, then rescales it
        /// into the option's unit so it can be compared with the option's AmountRange.
        /// </summary>
        public static Range GetPossibleAmountRange(ActionInHand actionInHand, BetSizingOption bs, Hand hand)
        {
            Range rng;
            switch (bs.ActionType)
            {
                case ActionTypes.Bet:
                    rng = actionInHand.PossibleBetAmountRange.Clone();
                    break;
                case ActionTypes.Raise:
                    rng = actionInHand.PossibleRaiseAmountRange.Clone();
                    break;
                case ActionTypes.Call:
                case ActionTypes.All_In:
                    // A call or all-in has exactly one possible amount, so the range collapses to
                    // a single point at the amount to call.
                    rng = new Range(actionInHand.AmountToCall, actionInHand.AmountToCall);
                    break;
                default:
                    throw new InvalidOperationException("in GetPossibleAmountRamge can't be bs.ActionType == Check");
            }

            // The flags are tested in a different order here than in the two private helpers, so
            // the chosen unit agrees with theirs only when one flag is set.
            if (bs.InBB)
                return rng.Divide(hand.BBAmount);
            else if (bs.InM)
                return rng.Divide(hand.M);
            else if (bs.ToPot)
                return rng.Divide(actionInHand.PotBeforeAction);
            else if (bs.ToPrevAction)
                return (actionInHand.PreviousNonFoldAction != null && actionInHand.PreviousNonFoldAction.Amount > 0)
                       ? rng.Divide(actionInHand.PreviousNonFoldAction.Amount) : new Range();
            else
                throw new NotImplementedException();
        }
    }
}
