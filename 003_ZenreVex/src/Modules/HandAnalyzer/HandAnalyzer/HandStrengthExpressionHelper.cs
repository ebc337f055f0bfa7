/*
 * Turns an expression string into a bool, answering by length for four- and five-character input
 * and otherwise evaluating with NCalc once per distinct string, memoizing results in two shared,
 * locked dictionaries split by length.
 */
using System.Collections.Generic;

using NCalc;

namespace ZenreVex
{
    public class HandStrengthExpressionHelper
    {
        public static Dictionary<string, bool> ShortCache = new Dictionary<string, bool>();
        public static Dictionary<string, bool> LongCache = new Dictionary<string, bool>();

        public static bool Evaluate(string expression)
        {
            // Any four-character string yields true and any five-character string false, without
            // evaluation.
            if (expression.Length == 4)
                return true;
            if (expression.Length == 5)
                return false;
            if (expression.Length > 25)
            {
                bool longCache;
                lock (LongCache)
                {
                    if (!LongCache.TryGetValue(expression, out longCache))
                    {
                        // Keys keep the original casing while the lowercased text is evaluated, so
                        // casings are cached separately.
                        longCache = System.Convert.ToBoolean(new Expression(expression.ToLower(), EvaluateOptions.NoCache).Evaluate());
                        LongCache.Add(expression, longCache);
                    }
                }
                return longCache;
            }
            bool shortCache;
            lock (ShortCache)
            {
                if (!ShortCache.TryGetValue(expression, out shortCache))
                {
                    shortCache = System.Convert.ToBoolean(new Expression(expression.ToLower(), EvaluateOptions.NoCache).Evaluate());
                    ShortCache.Add(expression, shortCache);
                }
            }
            return shortCache;
        }
    }
}
