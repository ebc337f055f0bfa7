using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Packages
{
    public class PackageNameHelper
    {
        private const Positions AllPositions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;

        /// <summary>
        /// Set player positions in a stat page name.
        /// </summary>
        /// <param name="playerPositions">The player positions.</param>
        /// <param name="statName">The stat page name.</param>
        /// <returns>The stat page name with <paramref name="playerPositions"/> set.</returns>
        public static string SetPositions(Positions playerPositions, string statName)
        {
            List<string> pars;

            pars = GetParameters(statName);
            pars.Remove(IsPositionParameter);
            pars.Insert(0, playerPositions.ToStringRepresentation());

            return ReplaceParameters(statName, pars);
        }

        /// <summary>
        /// Set player positions vs villain positions in a stat page name.
        /// </summary>
        /// <param name="playerPositions"></param>
        /// <param name="villainPositions"></param>
        /// <param name="statName">The stat page name.</param>
        /// <returns>The stat page name with vs <paramref name="villainPositions"/> set.</returns>
        public static string SetPositionsVsPositions(Positions playerPositions, Positions villainPositions, string statName)
        {
            if (playerPositions == AllPositions && villainPositions == AllPositions)
            {
                throw new InvalidOperationException("Can't build stat name for all vs all positions");
            }

            if (villainPositions == AllPositions)
            {
                return SetPositions(playerPositions, statName);
            }

            if (playerPositions == AllPositions)
            {
                return SetVsPositions(villainPositions, statName);
            }

            var pars = GetParameters(statName);
            pars.Remove(IsPositionParameter);
            pars.Insert(0, $"{playerPositions.ToStringRepresentation()} vs {villainPositions.ToStringRepresentation()}");

            return ReplaceParameters(statName, pars);
        }


        /// <summary>
        /// Set villain positions in a stat page name.
        /// </summary>
        /// <param name="villainPositions">The villain positions.</param>
        /// <param name="statName">The stat page name.</param>
        /// <returns>The stat page name with vs <paramref name="villainPositions"/> set.</returns>
        public static string SetVsPositions(Positions villainPositions, string statName)
        {
            List<string> pars;

            pars = GetParameters(statName);
            pars.Remove(IsPositionParameter);
            pars.Insert(0, $"vs {villainPositions.ToStringRepresentation()}");

            return ReplaceParameters(statName, pars);
        }

        /// <summary>
        /// Sets the bet sizing in bb in a stat page name.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <param name="statName">The stat page name.</param>
        /// <returns>The stat page name with bet sizing in bb set.</returns>
        public static string SetBetSizingInBB(double left, double right, string statName)
        {
            List<string> pars;

            pars = GetParameters(statName);
            pars.Remove(IsBetSizingParameter);

            string parameter;

            parameter = $"{left}";

            if (double.IsPositiveInfinity(right))
            {
                parameter += "bb+";
            }
            else
            {
                parameter += "-" + right + "bb";
            }

            pars.Add(parameter);

            return ReplaceParameters(statName, pars);
        }

        /// <summary>
        /// Determines whether [contains parameters] [the specified stat name].
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <returns>True if <paramref name="statName"/> contains parameters and false if not.</returns>
        public static bool ContainsParameters(string statName)
        {
            return statName.Contains('[');
        }

        /// <summary>
        /// Determines whether [contains Position] [the specified stat name].
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <returns>True if <paramref name="statName"/> contains <see cref="Positions"/> and false if not.</returns>
        public static bool ContainsPosition(string statName)
        {
            return GetParameters(statName).Any(IsPositionParameter);
        }

        /// <summary>
        /// Determines whether [is position parameter] [the specified parameter].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True if <paramref name="parameter"/> is position parameter and false if not.</returns>
        public static bool IsPositionParameter(string parameter)
        {
            return EnumHelper.GetValues<Positions>().Any(x => parameter.Contains(x.ToString()));
        }

        /// <summary>
        /// Determines whether [is bet sizing parameter] [the specified parameter].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True if <paramref name="parameter"/> is a bet sizing parameter and false if not.</returns>
        public static bool IsBetSizingParameter(string parameter)
        {
            return parameter.Contains("bb");
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <returns>Array of stat parameters.</returns>
        public static List<string> GetParameters(string statName)
        {
            return GetParametersString(statName)?.Split(';').Select(x => x.Trim()).ToList() ?? new List<string>();
        }

        /// <summary>
        /// Gets the parameters string.
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <returns>Parameters string.</returns>
        public static string GetParametersString(string statName)
        {
            return statName.BetweenFirstAndNext("[", "]")?.Trim();
        }

        /// <summary>
        /// Removes the parameters.
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <returns>Stat page name without parameters.</returns>
        public static string RemoveParameters(string statName)
        {
            if (!ContainsParameters(statName))
            {
                return statName;
            }

            int first = statName.IndexOf('[');
            int last = statName.IndexOf(']');

            return statName.Remove(first, last - first + 1).Trim();
        }

        /// <summary>
        /// Sets the parameters.
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <param name="parameters">The parameters.</param>
        public static string SetParameters(string statName, IEnumerable<string> parameters)
        {
            List<string> listParams = parameters.ToList();
            if (!listParams.Any())
            {
                return statName;
            }

            listParams.Sort(new StatParameterPriorityComparer());

            return $"{statName} [{listParams.AggregateToStr("; ").Trim()}]";
        }

        /// <summary>
        /// Replaces the parameters.
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <param name="parameters">The new parameters.</param>
        public static string ReplaceParameters(string statName, IEnumerable<string> parameters)
        {
            return SetParameters(RemoveParameters(statName), parameters);
        }

        /// <summary>
        /// Replaces the parameters.
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <param name="parameters">The new parameters string.</param>
        public static string ReplaceParameters(string statName, string parameters)
        {
            return RemoveParameters(statName).Trim() + " [" + parameters + "]";
        }

        /// <summary>
        /// Adds the parameter.
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <param name="parameter">The parameter to add.</param>
        public static string AddParameter(string statName, string parameter)
        {
            List<string> pars;

            pars = GetParameters(statName);

            pars.Add(parameter);

            statName = RemoveParameters(statName);

            return SetParameters(statName, pars);
        }

        public static string AddSuffix(string statName, string suffix)
        {
            if (statName == null)
            {
                return suffix;
            }

            int firstIndex = statName.IndexOf(" [", StringComparison.Ordinal);

            if (firstIndex != -1)
            {
                return statName.Insert(firstIndex, suffix);
            }

            return statName + suffix;
        }

        /// <summary>
        /// Adds action suffix to stat page name.
        /// </summary>
        /// <param name="statName">The stat name.</param>
        /// <param name="action">The action.</param>
        public static string AddAction(string statName, ActionTypes action)
        {
            IEnumerable<string> actions = EnumHelper.GetValues<ActionTypes>().Select(x => x.ToString()).Union(new List<string>() { "Limp", "Donk", "CBet" });

            if (statName != null && actions.Any(x => RemoveParameters(statName).Trim().EndsWith(x.ToString())))
            {
                //allowing api users to add several actions to one stat page
                return AddSuffix(statName, '-' + action.ToString());
            }

            return AddSuffix(statName, action.ToString());
        }

        public static string AddStreet(string statName)
        {
            if (RemoveParameters(statName).Trim().EndsWith("|") || RemoveParameters(statName).Trim().EndsWith(":"))
            {
                return AddSuffix(statName, " ");
            }

            return AddSuffix(statName, statName.Contains(":") ? " | " : ": ");
        }

        /// <summary>
        /// Removes the duplicate parameters.
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <returns>Stat page name w/o duplicate parameters.</returns>
        public static string RemoveDuplicatePars(string statName)
        {
            return ReplaceParameters(statName, GetParameters(statName).Distinct());
        }

        /// <summary>
        /// Sorts stat parameters
        /// </summary>
        /// <param name="statName">The stat page name.</param>
        /// <returns>Stat page name with sorted stat parameters.</returns>
        public static string SortParameters(string statName)
        {
            if (string.IsNullOrEmpty(statName))
            {
                throw new ArgumentException("Value cannot be null or empty.", nameof(statName));
            }

            List<string> sortedParameters;
            sortedParameters = GetParameters(statName)?.OrderByDescending((x) => x, new StatParameterPriorityComparer()).ToList();
            return sortedParameters?.Count > 0 ? ReplaceParameters(statName, sortedParameters) : statName;
        }

        /// <summary>
        /// Adds the space after.
        /// </summary>
        /// <param name="str">The string.</param>
        /// <param name="statName">The stat name.</param>
        /// <returns>Updated stat name with space after <paramref name="str"/>.</returns>
        public static string AddSpaceAfter(string str, string statName)
        {
            return statName.Replace(str, str + " ").Replace("  ", " ");
        }
    }
    /// <summary>
    /// Sorting stats by priority like in description of product
    /// </summary>
    public class StatParameterPriorityComparer : IComparer<string>
    {
        private static readonly List<string> Parameters = new List<string>
        {
            "IP",
            "OOP",
            "HU",
            "Multipot",
            "vs Hero",
            "Deep Stacks",
            "In the middle",
            "3 players left",
            "2 players left",
            "3 players",
            "4+ players",
            "BSS",
            "MSS"
        };

        public int Compare(string x, string y)
        {
            if (x == y)
            {
                return 0;
            }

            if (PackageNameHelper.IsPositionParameter(x))
            {
                return 1;
            }

            if (PackageNameHelper.IsPositionParameter(y))
            {
                return -1;
            }

            if (PackageNameHelper.IsBetSizingParameter(x))
            {
                return 1;
            }

            if (PackageNameHelper.IsBetSizingParameter(y))
            {
                return -1;
            }

            int indexX = Parameters.IndexOf(x);
            if (indexX == -1)
            {
                throw new InvalidOperationException($"Undefined priority for parameter \"{x}\"");
            }

            int indexY = Parameters.IndexOf(y);
            if (indexY == -1)
            {
                throw new InvalidOperationException($"Undefined priority for parameter \"{y}\"");
            }

            return indexX.CompareTo(indexY);
        }
    }
}
