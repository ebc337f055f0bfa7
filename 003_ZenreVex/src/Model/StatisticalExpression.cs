/*
 * Turns a user-written statistical expression that names filters in parentheses into one that
 * refers to them by id, and records which filter ids it uses. It can later swap one filter id for
 * another in both the text and the id list. Filter names are looked up through a repository that
 * is resolved once in the static constructor.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public partial class StatisticalExpression
    {
        [ProtoMember(1)]
		public string Value;
		[ProtoMember(2)]
		public System.Collections.Generic.List<int> FiltersIds;
		public static ZenreVex.Common.Repository<Filter> FiltersRepository;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static StatisticalExpression()
        {
            // Runs once for the type, before ParseNames first uses the repository, so every parse
            // shares the same instance.
            FiltersRepository = global::Common.Workflow.Get<ZenreVex.Common.Repository<Filter>>();
        }

        //parse filter names from original stat expression string created by user
        //replace name by the filter's id
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StatisticalExpression ParseNames(string value)
		{
            var exp = new StatisticalExpression();
            if (string.IsNullOrWhiteSpace(value))
            {
                return exp;
            }

            // Each piece that follows a '(' gives the text up to its first ')': for
            // "(Wins)/(Hands)" the names are "Wins" and "Hands", while "()" is skipped because its
            // ')' sits at index 0.
            foreach (string text in from x in value.Split('(')
                                    where x.IndexOf(")", StringComparison.Ordinal) > 0
                                    select x.Substring(0, x.IndexOf(")", StringComparison.Ordinal)))
            {
                Filter savedFilter = FiltersRepository.GetByName(text);
                if (savedFilter == null)
                {
                    // A name with no saved filter stays in Value as written.
                    continue;
                }

                exp.FiltersIds.AddIfNotContains(savedFilter.Id);
                value = value.ReplaceFirst(savedFilter.Name, savedFilter.Id.ToString());
            }

            exp.Value = value;
            return exp;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReplaceFilter(int filterId, int filterIdToReplace)
		{
			// Only whole parenthesised ids match, so with old id 1 and new id 7, "(1)+(12)"
			// becomes "(7)+(12)".
			Value = Value.Replace("(" + filterIdToReplace + ")", "(" + filterId + ")");
			FiltersIds.Replace(x => x == filterIdToReplace, filterId);
		}
    }
}
