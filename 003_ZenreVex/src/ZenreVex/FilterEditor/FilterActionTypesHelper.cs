/*
 * Converts between a plain poker action kind with a side flag and the combined filter action
 * value, which carries both at once. GetType builds the combined value, and GetActionType and
 * IsPlayersAction take it apart again. For the ten Player or Villain values handled here,
 * GetType(f.GetActionType(), f.IsPlayersAction()) gives back f. For example, Raise with false
 * gives VillainRaises, which maps back to Raise and false.
 */
using ZenreVex.Poker;
using System;

namespace ZenreVex.FilterEditor
{
    public static class FilterActionTypesHelper
    {
        /// <summary>
        /// The flag picks the Player or Villain group, and the switch then picks one of five action
        /// kinds, so Call with true gives PlayerCalls and Call with false gives VillainCalls.
        /// </summary>
        public static FilterActionTypes GetType(ActionTypes actionType, bool isPlayersAction)
        {
            if (isPlayersAction)
            {
                switch (actionType)
                {
                    case ActionTypes.Bet:
                        return FilterActionTypes.PlayerBets;
                    case ActionTypes.Call:
                        return FilterActionTypes.PlayerCalls;
                    case ActionTypes.Raise:
                        return FilterActionTypes.PlayerRaises;
                    case ActionTypes.Fold:
                        return FilterActionTypes.PlayerFolds;
                    case ActionTypes.Check:
                        return FilterActionTypes.PlayerChecks;
                }
            }
            else
            {
                switch (actionType)
                {
                    case ActionTypes.Bet:
                        return FilterActionTypes.VillainBets;
                    case ActionTypes.Call:
                        return FilterActionTypes.VillainCalls;
                    case ActionTypes.Raise:
                        return FilterActionTypes.VillainRaises;
                    case ActionTypes.Fold:
                        return FilterActionTypes.VillainFolds;
                    case ActionTypes.Check:
                        return FilterActionTypes.VillainChecks;
                }
            }

            // Reached when the action kind is not one of the five listed in the chosen group's
            // switch, whichever side was asked for.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Drops the side and keeps only the action kind, so PlayerBets and VillainBets both give
        /// Bet.
        /// </summary>
        public static ActionTypes GetActionType(this FilterActionTypes filterActionType)
        {
            switch (filterActionType)
            {
                case FilterActionTypes.PlayerBets:
                case FilterActionTypes.VillainBets:
                    return ActionTypes.Bet;
                
                case FilterActionTypes.PlayerCalls:
                case FilterActionTypes.VillainCalls:
                    return ActionTypes.Call;
                
                case FilterActionTypes.PlayerChecks:
                case FilterActionTypes.VillainChecks:
                    return ActionTypes.Check;
                
                case FilterActionTypes.PlayerRaises:
                case FilterActionTypes.VillainRaises:
                    return ActionTypes.Raise;

                case FilterActionTypes.PlayerFolds:
                case FilterActionTypes.VillainFolds:
                    return ActionTypes.Fold;
            }

            // Thrown for any value outside the ten listed cases.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only the five Player values return true; every other value, including ones GetActionType
        /// rejects, returns false without throwing.
        /// </summary>
        public static bool IsPlayersAction(this FilterActionTypes filterActionType)
        {
            switch (filterActionType)
            {
                case FilterActionTypes.PlayerBets:
                case FilterActionTypes.PlayerCalls:
                case FilterActionTypes.PlayerChecks:
                case FilterActionTypes.PlayerRaises:
                case FilterActionTypes.PlayerFolds:
                    return true;
                default:
                    return false;
            }
        }
    }
}
