/*
 * Evaluates a user-written NCalc formula whose custom functions read per-filter statistics.
 * Evaluate registers a handler that maps a call such as Value(12) to the field named by the
 * function, read from the StatData of filter 12. The TryEvaluate overloads wrap this and return
 * null on any exception, and one of them first adapts a PsdStatMap by placing its Data into a
 * GameTypeStatData.
 */
using System;
using System.Runtime.CompilerServices;

using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Model;
using NCalc;


namespace ZenreVex
{
        public static partial class ExpressionHelper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]

            public static object TryEvaluate(StatisticalExpression statisticalExpression, PsdStatMap psdStatMap)
            {
                return TryEvaluate(statisticalExpression, new GameTypeStatData { FiltersData = psdStatMap.Data });
            }
            [MethodImpl(MethodImplOptions.NoInlining)]

            public static object TryEvaluate(StatisticalExpression statExpression, GameTypeStatData gameTypeStatData)
            {
                try
                {
                    return Evaluate(statExpression, gameTypeStatData);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]

            public static object Evaluate(StatisticalExpression statExpression, GameTypeStatData gameTypeStatData)
            {
                // IgnoreCase matches the lowercased names below, and NoCache compiles the
                // expression again on every call.
                var expression = new NCalc.Expression(statExpression.Value, EvaluateOptions.IgnoreCase | EvaluateOptions.NoCache);
                expression.EvaluateFunction += (name, args) =>
                {
                    // Calls without arguments and the if function are left without a result here,
                    // since they carry no filter id.
                    if (args.Parameters.Length == 0 || name.ToLower() == "if")
                    {
                        return;
                    }

                    name = name.ToLower();
                    // The filter id is read from the text of the first argument's parsed
                    // expression and converted with ToInt, so a literal such as 12 becomes filter
                    // 12.
                    int filterId = ((Expression)args.Parameters[0]).ParsedExpression.ToString().ToInt();

                    StatData statData = gameTypeStatData.GetStatData(filterId);
                    if (statData == null)
                    {
                        // A valid filter id that has no stat data counts as zero. Any other id
                        // throws, which TryEvaluate reports as null.
                        if (filterId.IsValidEntityId<Filter>())
                        {
                            args.Result = (int)0;
                            return;
                        }

                        throw new InvalidOperationException($"Filter with id = {filterId} doesn't exists");
                    }

                    // Names not listed here fall through without a result being set.
                    switch (name)
                    {
                        case "value":
                            args.Result = statData.StatValue.Value;
                            break;

                        case "cases":
                            args.Result = statData.StatValue.Cases;
                            break;

                        case "opps":
                            args.Result = statData.StatValue.Opps;
                            break;

                        case "vsherocases":
                            args.Result = statData.VsHeroCases;
                            break;

                        case "vsheroopps":
                            args.Result = statData.VsHeroOpps;
                            break;

                        case "wonhandcases":
                            args.Result = statData.WonHandCases;
                            break;

                        case "wenttosdcases":
                            args.Result = statData.WentToSdCases;
                            break;

                        case "wonhandatsdcases":
                            args.Result = statData.WonHandAtSdCases;
                            break;

                        case "amountwon":
                            args.Result = statData.AmountWon;
                            break;

                        case "actionprofit":
                            args.Result = statData.ActionProfit;
                            break;
                    }
                };

                var v = expression.Evaluate();
                return v;
            }
        }
}
