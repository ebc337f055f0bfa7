/*
 * Builds readable descriptions of filter settings: WPF panels for a filter and its display
 * options, label strings for parameter enum values, and text runs for numeric bounds. Labels come
 * from static string properties on a resource class, found by reflection under the enum value's
 * name with the Left, Right, InBB and InM markers removed. A pair of values whose names end in
 * Left and Right is merged into one "low ≤ label ≤ high" run. A bb or M unit is taken from the
 * parameter name.
 */
#region Using

using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TextBlockExtensions = ZenreVex.Common.TextBlockExtensions;
using Range = ZenreVex.Common.Range;

#endregion

namespace ZenreVex.DataView
{
    using FilterEditor = ZenreVex.Properties.FilterEditor;
    using PopupHudEditor = ZenreVex.Properties.PopupHudEditor;
    using QuickNotesSettingsResources = ZenreVex.Properties.FilterEditor;

    public static class AutoDescriptionHelper
    {
        #region Public methods

        public static StackPanel GetDescription(Filter filter, DisplayOptions displayOptions,
                                                bool isExpanded)
        {
            // The filter's own view always comes first. The display conditions header, with a
            // 10-unit top margin, and its view are added only when the options differ from the
            // defaults.
            StackPanel description = new StackPanel().WithChildren(filter.GetDescriptionView(isExpanded));
            if (!displayOptions.IsDefault())
            {
                description.AddTextBlock(PopupHudEditor.DisplayConditionsCaps).
                            WithFontOptions(ConfigFilterDescription.I.Header1).
                            WithMargin(0, 10, 0, 0);
                description.AddChild(displayOptions.GetDescriptionView());
            }
            return description;
        }

        public static string GetDescription(this HandOptionParameters par)
        {
            // Every value must map, once its markers are removed, to a static string property on
            // the resource class, since the property lookup result is used directly.
            return typeof(QuickNotesSettingsResources).GetProperty(par.ToString().Remove("Left").Remove("Right").Remove("InBB").Remove("InM")).
                                                       GetValue(null, null) as string;
        }

        public static string GetDescription(this ActionParameters par)
        {
            // These two names contain "Left" but are not bounds, so they return dedicated strings
            // before any marker is removed.
            if (par == ActionParameters.IsHeroLeftInHand)
            {
                return FilterEditor.IsHeroLeftInHand;
            }
            if (par == ActionParameters.IsFishOrAtLeast2RegsLeft)
            {
                return FilterEditor.IsFishOrAtLeast2RegsLeft;
            }
            // A value with no matching resource property throws an InvalidOperationException
            // naming the parameter.
            if (typeof(QuickNotesSettingsResources).GetProperty(par.ToString().Remove("Left").Remove("Right").Remove("InBB").Remove("InM")) == null)
            {
                throw new InvalidOperationException($"No description for parameter {par}");

            }

            return typeof(QuickNotesSettingsResources).GetProperty(par.ToString().Remove("Left").Remove("Right").Remove("InBB").Remove("InM")).
                GetValue(null, null) as string;
        }
        /// <summary>
        /// Yields one run per plain parameter and one per Left/Right pair, in dictionary order. T
        /// has to be an enum because partners are found with Enum.Parse.
        /// </summary>
        public static IEnumerable<Run> GetDescription<T>(this Dictionary<T, double> pars, Func<T, string> getParDescription)
        {
            ConfigFilterDescription config = ConfigFilterDescription.I;
            List<T> usedPars = new List<T>();
            foreach (var par in pars)
            {
                if (usedPars.Contains(par.Key))
                {
                    continue;
                }

                string parName = par.Key.ToString();

                // IsFishOrAtLeast2RegsLeft ends in "Left" but is a single flag, so it is kept out
                // of pairing.
                bool isLeft = parName.EndsWith("Left") && !Equals(par.Key, ActionParameters.IsFishOrAtLeast2RegsLeft);
                bool isRight = parName.EndsWith("Right");

                if (!isLeft && !isRight)
                {
                    yield return new Run(getParDescription.Invoke(par.Key)).
                       WithFontOptions(config.DetailsFont);
                    continue;
                }

                // Swaps the suffix to find the partner. For example, "StackLeft" drops 4
                // characters and becomes "StackRight". Enum.Parse throws if the enum has no such
                // value.
                T secondPar = (T) Enum.Parse(typeof(T),
                                             isLeft
                                                 ? $"{parName.RemoveLast(4)}Right"
                                                 : $"{parName.RemoveLast(5)}Left");
                // A null partner means only one bound was set, so the run shows just one
                // inequality.
                double? secondValue = pars.ContainsKey(secondPar) ? pars[secondPar] : (double?) null;

                // The unit is "bb" when the name contains InBB, "M" when it contains InM, and
                // nothing otherwise. InBB is checked first.
                bool isInBB = parName.Contains("InBB");
                bool isMinM = parName.Contains("InM");
                bool isBBM = isInBB || isMinM;

                if (isLeft)
                {
                    // A Left value is the lower bound. With Left 10, Right 20 and InBB, this reads
                    // "10bb ≤ label ≤ 20bb".
                    yield return new Run($"{par.Value.RoundDeviation()}{(isBBM ? isInBB ? "bb" : "M" : null)} ≤ " +
                                        $"{getParDescription.Invoke(par.Key)}" +
                                        $"{(secondValue != null ? " ≤ " + secondValue.Value.RoundDeviation() + (isBBM ? isInBB ? "bb" : "M" : null) : null)}").WithFontOptions(config.DetailsFont);
                }
                if (isRight)
                {
                    // A Right value is the upper bound, and its Left partner, if set, is put
                    // before it.
                    yield return new Run($"{(secondValue != null ? secondValue.Value.RoundDeviation() + (isBBM ? isInBB ? "bb" : "M" : null) + " ≤ " : null)}" +
                                        $"{getParDescription.Invoke(par.Key)} ≤ " +
                                        $"{par.Value.RoundDeviation()}" +
                                        $"{(isBBM ? isInBB ? "bb" : "M" : null)}").WithFontOptions(config.DetailsFont);

                }

                // Recording the partner stops the loop from yielding a second run for the same
                // pair when it reaches that key.
                if (secondPar != null)
                {
                    usedPars.Add(secondPar);
                }
            }
        }
        static public string GetRangeDescription(Common.Range range, string propertyName, Type resourcedDic)
        {
            bool isBB = propertyName.Contains("InBB") || propertyName.Contains("InBb");
            bool isM = propertyName.Contains("InM");
            bool isBBM = isBB || isM;
            // Range, InBB/InBb and InM are removed from the name to find the label on the given
            // type. For example, "StackInBBRange" looks up "Stack" and appends " bb".
            return range.GetDescription(resourcedDic.GetProperty(propertyName.Remove("Range").Remove("InBB").Remove("InBb").Remove("InM")).GetValue(null, null) as string, 2) + (isBBM ? (isBB ? " bb" : " M") : null);
        }
        #endregion
    }
}
