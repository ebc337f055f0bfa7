/*
 * Filters items to those whose extracted text contains the query, ignoring case, keeping source
 * order and at most limit matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Common
{
  public class SearchHelper
  {
    public static IEnumerable<T> SearchByContain<T>(string searchString, IEnumerable<T> items,
                                                             Func<T, string> getSearchableString, int limit = int.MaxValue)
    {
      // Only the query is trimmed; candidate text is lowercased but not trimmed, and both use the
      // current culture.
      var searchStringLowerTrimmed = searchString.ToLower().Trim();

      return items.Where(x => getSearchableString(x).ToLower().Contains(searchStringLowerTrimmed)).Take(limit);
    }
  }
}
