/*
 * Fills a Filter through chained calls, each editing the Filter field's street or hand option
 * lists and returning the same builder; Filter must be set before the first call.
 */
using Common;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Model
{
    public class FilterBuilder
    {
        public Filter Filter;

        public FilterBuilder WithPreflopActions(params ActionInFilter[] actions )
        {
            return WithActions(Streets.Preflop, actions);
        }

        /// <summary>
        /// Replaces this street's rows with one row of the given actions, so a second call for the
        /// same street discards the first.
        /// </summary>
        public FilterBuilder WithActions(Streets street, params ActionInFilter[] actions)
        {
            Filter.Streets.Remove(x => x.Street == street);

            Filter.Streets.Add(new StreetFilterOptions
            {
                Street = street,
                ActionRows = new List<ActionRow>
                {
                    new ActionRow
                    {
                        Actions = actions.ToList(),
                    }
                }
            });

            return this;
        }

        /// <summary>
        /// Adds another row to a street set earlier, for example by WithActions; First throws
        /// InvalidOperationException if that street is absent.
        /// </summary>
        public FilterBuilder OrActions(Streets street, params ActionInFilter[] actions)
        {
            Filter.Streets.First(x => x.Street == street).ActionRows.Add(new ActionRow
            {
                Actions = actions.ToList(),
            });

            return this;
        }

        /// <summary>
        /// Options alternate parameter and value: (P, 0.5, Q, 2) adds P as 0.5 and Q as 2.0.
        /// </summary>
        public FilterBuilder WithHandDetails(params object[] options)
        {
            for (int i = 0; i < options.Length; i += 2)
            {
                Filter.HandOptions.Add(options[i].Cast<HandOptionParameters>(), Convert.ToDouble(options[i + 1]));
            }

            return this;
        }
    }
}
