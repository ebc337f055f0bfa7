using System;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using NCalc;

namespace ZenreVex
{
        public static partial class ExpressionHelper
        {
            /// <summary>The stat functions that Evaluate knows.</summary>
            private static readonly string[] StatFunctions =
            {
                "value", "cases", "opps", "vsherocases", "vsheroopps", "wonhandcases", "wenttosdcases",
                "wonhandatsdcases", "amountwon", "actionprofit"
            };

            /// <summary>
            /// Evaluates the expression as Evaluate does, with a sample value for every stat of an existing filter,
            /// so that the editor can verify it before any data is there: throws when the expression can't be
            /// evaluated or names a filter that doesn't exist; the result shows its type (bool or number).
            /// </summary>
            public static object TestEvaluate(StatisticalExpression statExpression)
            {
                var expression = new NCalc.Expression(statExpression.Value, EvaluateOptions.IgnoreCase | EvaluateOptions.NoCache);
                expression.EvaluateFunction += (name, args) =>
                {
                    if (args.Parameters.Length == 0 || name.ToLower() == "if")
                    {
                        return;
                    }

                    int filterId = ((Expression)args.Parameters[0]).ParsedExpression.ToString().ToInt();
                    if (!filterId.IsValidEntityId<Filter>())
                    {
                        throw new InvalidOperationException($"Filter with id = {filterId} doesn't exists");
                    }

                    if (StatFunctions.Contains(name.ToLower()))
                    {
                        args.Result = 1d;
                    }
                };

                return expression.Evaluate();
            }
        }
}
