/*
 * Converts poker action values to and from text and groups them by which actions can stand in for
 * each other. Bet and Check form one group, and Fold, Call and Raise form the other.
 * GetAnalogActionTypes, IsAnalogueTo and IsRaiseGroup all encode this same split, so changing a
 * group means changing all three. The formatters cover capitalized, lowercase, pluralized and
 * one-letter names. ToActionType parses hand-history words leniently and returns null when a word
 * is not recognized, while the other converters throw ArgumentException on any value outside the
 * five actions.
 */
using System;
using System.Collections.Generic;

namespace ZenreVex.Poker
{
    public static class ActionTypesExtensions
    {
        /// <summary>
        /// Returns a new list of the other actions in the same group, never including the input
        /// action itself. For example, Fold gives [Call, Raise] and Check gives [Bet].
        /// </summary>
        public static List<ActionTypes> GetAnalogActionTypes(this ActionTypes action)
        {
            switch (action)
            {
                case ActionTypes.Bet:
                    return new List<ActionTypes> { ActionTypes.Check };
                case ActionTypes.Check:
                    return new List<ActionTypes> { ActionTypes.Bet };
                case ActionTypes.Call:
                    return new List<ActionTypes> { ActionTypes.Fold, ActionTypes.Raise };
                case ActionTypes.Fold:
                    return new List<ActionTypes> { ActionTypes.Call, ActionTypes.Raise };
                case ActionTypes.Raise:
                    return new List<ActionTypes> { ActionTypes.Fold, ActionTypes.Call };
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Unlike GetAnalogActionTypes, this also counts an action as analogous to itself. So
        /// Raise.IsAnalogueTo(Raise) is true, while Raise.IsAnalogueTo(Bet) is false, because the
        /// two sit in different groups.
        /// </summary>
        public static bool IsAnalogueTo(this ActionTypes action, ActionTypes action1)
        {
            switch (action)
            {
                case ActionTypes.Fold:
                    return (action1 == ActionTypes.Fold || action1 == ActionTypes.Raise || action1 == ActionTypes.Call);
                case ActionTypes.Check:
                    return (action1 == ActionTypes.Bet || action1 == ActionTypes.Check);
                case ActionTypes.Bet:
                    return (action1 == ActionTypes.Check || action1 == ActionTypes.Bet);
                case ActionTypes.Raise:
                    return (action1 == ActionTypes.Fold || action1 == ActionTypes.Call || action1 == ActionTypes.Raise);
                case ActionTypes.Call:
                    return (action1 == ActionTypes.Fold || action1 == ActionTypes.Call || action1 == ActionTypes.Raise);
                // Reached only by enum values outside the five handled actions. The argument
                // action1 is never checked on this path.
                default:
                    throw new ArgumentException("wrong action");
            }
        }

        /// <summary>
        /// Builds the capitalized plural from ToLongAbbr, so Raise becomes "Raises". Any value
        /// ToLongAbbr rejects throws here as well.
        /// </summary>
        public static string ToLongAbbrWithS(this ActionTypes type)
        {
            string name = ToLongAbbr(type);
            name += "s";
            return name;
        }

        public static string ToLongAbbr(this ActionTypes type)
        {
            switch (type)
            {
                case ActionTypes.Fold:
                    return "Fold";
                case ActionTypes.Check:
                    return "Check";
                case ActionTypes.Bet:
                    return "Bet";
                case ActionTypes.Raise:
                    return "Raise";
                case ActionTypes.Call:
                    return "Call";
                default:
                    throw new ArgumentException();
            }
        }


        /// <summary>
        /// Returns the lowercase third-person form, the same words ToActionType accepts back, for
        /// example "raises".
        /// </summary>
        public static string ToLongAbbrLowCaseS(this ActionTypes type)
        {
            switch (type)
            {
                case ActionTypes.Fold:
                    return "folds";
                case ActionTypes.Check:
                    return "checks";
                case ActionTypes.Bet:
                    return "bets";
                case ActionTypes.Raise:
                    return "raises";
                case ActionTypes.Call:
                    return "calls";
                default:
                    throw new ArgumentException();
            }
        }

        public static string ToLongAbbrLowCase(this ActionTypes type)
        {
            switch (type)
            {
                case ActionTypes.Fold:
                    return "fold";
                case ActionTypes.Check:
                    return "check";
                case ActionTypes.Bet:
                    return "bet";
                case ActionTypes.Raise:
                    return "raise";
                case ActionTypes.Call:
                    return "call";
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Check maps to "X" because "C" is already taken by Call, which keeps all five letters
        /// distinct.
        /// </summary>
        public static string ToShortAbr(this ActionTypes type)
        {
            switch (type)
            {
                case ActionTypes.Fold:
                    return "F";
                case ActionTypes.Check:
                    return "X";
                case ActionTypes.Bet:
                    return "B";
                case ActionTypes.Raise:
                    return "R";
                case ActionTypes.Call:
                    return "C";
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Accepts only the exact capitalized names that ToLongAbbr produces, and returns the same
        /// letters as ToShortAbr. Any other spelling, such as "call" or "Calls", throws with the
        /// input string as the message.
        /// </summary>
        public static string ToShorActionAbbr(this string actionStr)
        {
            switch (actionStr)
            {
                case "Call":
                    return "C";
                case "Bet":
                    return "B";
                case "Raise":
                    return "R";
                case "Check":
                    return "X";
                case "Fold":
                    return "F";
                default:
                    throw new ArgumentException(actionStr);
            }
        }

        /// <summary>
        /// Matches exact strings only, in capitalized or lowercase form and in singular or plural
        /// form, and returns null instead of throwing when nothing matches. A trailing "\r" is
        /// accepted only for the check and fold words, so "calls\r" and any uppercase form such as
        /// "CALL" return null.
        /// </summary>
        public static ActionTypes? ToActionType(this string actionStr)
        {
            switch (actionStr)
            {
                case "calls":
                case "call":
                case "Call":
                case "Calls":
                    return ActionTypes.Call;
                case "bets":
                case "Bet":
                case "bet":
                case "Bets":
                    return ActionTypes.Bet;
                case "raises":
                case "Raise":
                case "raise":
                case "Raises":
                    return ActionTypes.Raise;
                case "checks":
                case "Check":
                case "check":
                case "Checks":
                case "check\r":
                case "checks\r":
                case "Check\r":
                case "Checks\r":
                    return ActionTypes.Check;
                case "folds":
                case "folds\r":
                case "Fold":
                case "Fold\r":
                case "fold\r":
                case "Folds":
                case "Folds\r":
                case "fold":
                    return ActionTypes.Fold;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns true for Fold, Call and Raise, the same group used by IsAnalogueTo. Bet, Check
        /// and any other value give false.
        /// </summary>
        public static bool IsRaiseGroup(this ActionTypes type)
        {
            switch (type)
            {
                case ActionTypes.Raise:
                case ActionTypes.Fold:
                case ActionTypes.Call:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsFoldOrCheck(this ActionTypes type)
        {
            return type == ActionTypes.Fold || type == ActionTypes.Check;
        }
    }
}
