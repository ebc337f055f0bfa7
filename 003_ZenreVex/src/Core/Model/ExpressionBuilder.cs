using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Common;
using ZenreVex.Common;
using ZenreVex.Packages;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    /// <summary>
    /// Use this builder to clone and change existring expression instead of <see cref="StatisticalExpression"/> ctor.
    /// </summary>
    public partial class ExpressionBuilder
    {
        /// <summary>
        /// Holds the expression text. Every call only appends to it. Filter functions land as
        /// Name(id), e.g. "Cases(42)", and ReplaceFilterIds depends on that exact shape.
        /// </summary>
        private string previousExpression;
        /// <summary>
        /// Gets one entry per filter function appended, in order. The same id can appear more than
        /// once, e.g. Cases(5) followed by Opps(5).
        /// </summary>
        private List<int> filterIds;
        private string name;
        #region Ctors

        /// <summary>
        /// Clones <see cref="ExpressionStat"/> to <see cref="ExpressionBuilder"/>.
        /// </summary>
        /// <param name="stat"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ExpressionBuilder Clone(ExpressionStat stat)
        {
            // A null stat is rejected before the Workflow lookup, so it never reaches the factory.
            if (stat == null)
                throw new ArgumentNullException(nameof(stat));

            return new ExpressionBuilder(Workflow.GetOrThrow<Factory<ExpressionStat>>().CloneObject(stat));
        }

        #endregion
        #region Properties

        /// <summary>
        /// Expression to AND previous result with
        /// </summary>
        public ExpressionBuilder And => AddFunctionSymbol("&&");
        /// <summary>
        /// Expression to OR previous result with
        /// </summary>
        public ExpressionBuilder Or => AddFunctionSymbol("||");
        /// <summary>
        /// Expression to multiply previous result with
        /// </summary>
        public ExpressionBuilder Times => AddFunctionSymbol("*");

        #endregion
        #region Methods

        /// <summary>
        /// Set name for new expression
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder Name(string name)
        {
            this.name = name;
            return this;
        }

        /// <summary>
        /// Changes name of new expression with <paramref name="func"/>
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder ChangeName(Func<string, string> func)
        {
            // func receives the current name, which is still null if Name was never called.
            return Name(func(name));
        }

        /// <summary>
        /// Builds filter from <paramref name="builder"/> and appends "Cases" function for it.
        /// </summary>
        /// <param name="builder"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder Cases(StatBuilder builder)
        {
            // The builder is built on every call and only the Id of the result is kept.
            return Cases(builder.Build().Id);
        }
        /// <summary>
        /// Builds filter from <paramref name="builder"/> and appends "WonHandCases" function for it.
        /// </summary>
        /// <param name="builder"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder WonHandCases(StatBuilder builder)
        {
            return WonHandCases(builder.Build().Id);
        }
        /// <summary>
        /// Builds filter from <paramref name="builder"/> and appends "WentToSDCases" function for it.
        /// </summary>
        /// <param name="builder"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder WentToSDCases(StatBuilder builder)
        {
            return WentToSDCases(builder.Build().Id);
        }
        /// <summary>
        /// Builds filter from <paramref name="builder"/> and appends "WonHandAtSDCases" function for it.
        /// </summary>
        /// <param name="builder"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder WonHandAtSDCases(StatBuilder builder)
        {
            return WonHandAtSDCases(builder.Build().Id);
        }

        /// <summary>
        /// Appends filter function to the expression for given filter id.
        /// </summary>
        /// <param name="filterId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder Value(int filterId)
        {
            return AddStrongFilterFunction("Value", filterId);
        }
        /// <summary>
        /// Appends filter function to the expression for given filter id.
        /// </summary>
        /// <param name="filterId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder Cases(int filterId)
        {
            return AddStrongFilterFunction("Cases", filterId);
        }
        /// <summary>
        /// Appends filter function to the expression for given filter id.
        /// </summary>
        /// <param name="filterId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder Opps(int filterId)
        {
            return AddStrongFilterFunction("Opps", filterId);
        }
        /// <summary>
        /// Appends filter function to the expression for given filter id.
        /// </summary>
        /// <param name="filterId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public ExpressionBuilder WonHandCases(int filterId)
        {
            return AddStrongFilterFunction("WonHandCases", filterId);
        }
        /// <summary>
        /// Appends filter function to the expression for given filter id.
        /// </summary>
        /// <param name="filterId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder WentToSDCases(int filterId)
        {
            return AddStrongFilterFunction("WentToSDCases", filterId);
        }
        /// <summary>
        /// Appends filter function to the expression for given filter id.
        /// </summary>
        /// <param name="filterId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder WonHandAtSDCases(int filterId)
        {
            return AddStrongFilterFunction("WonHandAtSDCases", filterId);
        }

        /// <summary>
        /// Appends strong filter function ("Value", "Cases", "Opps", etc.) to the expression. "Strong" means that this function throws exception if filter was not found.
        /// </summary>
        /// <param name="filterName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder Value(string filterName)
        {
            return AddFunction("Value", filterName);
        }
        /// <summary>
        /// Appends strong filter function ("Value", "Cases", "Opps", etc.) to the expression. "Strong" means that this function throws exception if filter was not found.
        /// </summary>
        /// <param name="filterName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder Cases(string filterName)
        {
            return AddFunction("Cases", filterName);
        }
        /// <summary>
        /// Appends strong filter function ("Value", "Cases", "Opps", etc.) to the expression. "Strong" means that this function throws exception if filter was not found.
        /// </summary>
        /// <param name="filterName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder Opps(string filterName)
        {
            return AddFunction("Opps", filterName);
        }
        /// <summary>
        /// Appends strong filter function ("Value", "Cases", "Opps", etc.) to the expression. "Strong" means that this function throws exception if filter was not found.
        /// </summary>
        /// <param name="filterName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder WonHandCases(string filterName)
        {
            return AddFunction("WonHandCases", filterName);
        }
        /// <summary>
        /// Appends strong filter function ("Value", "Cases", "Opps", etc.) to the expression. "Strong" means that this function throws exception if filter was not found.
        /// </summary>
        /// <param name="filterName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder WentToSDCases(string filterName)
        {
            return AddFunction("WentToSDCases", filterName);
        }
        /// <summary>
        /// Appends strong filter function ("Value", "Cases", "Opps", etc.) to the expression. "Strong" means that this function throws exception if filter was not found.
        /// </summary>
        /// <param name="filterName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder WonHandAtSDCases(string filterName)
        {
            return AddFunction("WonHandAtSDCases", filterName);
        }

        /// <summary>
        /// Appends division symbol and <paramref name="value"/> to expression.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder DivideBy(double value)
        {
            // With 3 this appends " /  3": one space comes from the symbol padding and one from
            // AddValue.
            return AddFunctionSymbol("/")
                .AddValue(value);
        }

        /// <summary>
        /// Appends multiplication symbol and <paramref name="value"/> to expression.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder MultiplyBy(double value)
        {
            return AddFunctionSymbol("*")
                .AddValue(value);
        }

        /// <summary>
        /// Appends "*100" to expression.
        /// </summary>
        public ExpressionBuilder MultiplyBy100 => MultiplyBy(100);

        /// <summary>
        /// Appends "+" symbol to expression.
        /// </summary>
        public ExpressionBuilder Plus => AddFunctionSymbol("+");

        /// <summary>
        /// Appends "/" symbol to expression.
        /// </summary>
        public ExpressionBuilder Divide => AddFunctionSymbol("/");

        /// <summary>
        /// Appends "(" then calls <paramref name="func"/> and appends ")" after it.
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder _(Func<ExpressionBuilder, ExpressionBuilder> func)
        {
            // The builder returned by func is ignored. Grouping works only because every builder
            // call mutates this instance and returns it. E.g. _(x => x.Cases(1).Plus.Cases(2))
            // appends "(Cases(1) + Cases(2))".
            previousExpression += "(";
            func(this);
            previousExpression += ")";
            return this;
        }

        /// <summary>
        /// Appends function with specified <paramref name="functionName"/> and <paramref name="filterName"/>. Throws if filter was not found.
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="filterName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder AddFunction(string functionName, string filterName)
        {
            // The filter is resolved by name here, and only its numeric id goes into the
            // expression.
            var filterId = Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filterName);

            return AddStrongFilterFunction(functionName, filterId.Id);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ExpressionBuilder AddStrongFilterFunction(string functionName, int filterId)
        {
            // The id list and the text grow together. Build passes them as a pair, and the 3Bet
            // conversions rely on filterIds covering every id in the text.
            filterIds.Add(filterId);
            // The format must stay Name(id), with a letter directly before "(", because
            // ReplaceFilterIds matches exactly that.
            previousExpression += $"{functionName}({filterId})";
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ExpressionBuilder AddFunctionSymbol(string symbol)
        {
            // Symbols are padded on both sides: Cases(1), then Plus, then Cases(2) gives "Cases(1)
            // + Cases(2)".
            previousExpression += $" {symbol} ";
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ExpressionBuilder AddValue(double value)
        {
            // Only a leading space is added, and no letter precedes the number, so
            // ReplaceFilterIds never touches numeric literals such as " 100".
            previousExpression += $" {value}";
            return this;
        }
        /// <summary>
        /// Create <see cref="StatisticalExpression"/> instance from builder.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatisticalExpression Build()
        {
            // ToArray snapshots the ids, so later calls on this builder do not change an
            // expression that was already built.
            return new StatisticalExpression(previousExpression, filterIds.ToArray());
        }
        /// <summary>
        /// Builds <see cref="ExpressionStat"/> from builder.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionStat BuildStat(string name = null)
        {
            // An explicit name argument wins over the builder's name. If both are null, the stat
            // is rejected after construction.
            var stat = new ExpressionStat(Build())
            {
                Name = name ?? this.name
            };
            if (stat.Name == null)
                throw new InvalidOperationException("Name is not defined");
            // Each call gets a fresh id, so building twice yields two distinct stats from the same
            // expression.
            stat.Id = IdHelper.GenerateUniqueId();
            return stat;
        }

        /// <summary>
        /// Builds won percent stat by provided filter. Won percent filter must include hand turning to Showdown. e.g. 'Cases[Btn Opens] & Player Raises From SB & Player Called & [-) Showdown(.+]]'
        /// </summary>
        /// <param name="filterName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder WonPercent(string filterName)
        {
            return WonPercent(Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filterName));
        }
        /// <summary>
        /// Builds won percent stat by provided filter. Won percent filter must include hand turning to Showdown.
        /// e.g. Filter with name 'Cases[Btn Opens] & Player Raises From SB & Player Called & [-) Showdown(.+]]'
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder WonPercent(Filter filter)
        {
            // .Value is read without a check, so the filter must give a definite answer about the
            // player's last action.
            bool lastActionIsCall = filter.IsLastPlayersActionCall().Value;
            string facedActionName = PackageNameHelper.AddSuffix(filter.Name, " & Faced Action");
            // When the last action is a call, the filter itself is used for both parts of the
            // ratio. Otherwise a clone named "<filter name> & Faced Action" is built. Its last
            // street holds the first row extended with Call, plus a copy of that row extended with
            // Raise.
            int wonFilterId = lastActionIsCall ? filter.Id : Filter.Clone(filter.Name).To(facedActionName, false)
                .Change(f =>
                {
                    // The copy is taken before Call is added to the original row, so it ends with
                    // Raise alone and not with Call then Raise.
                    var raiseRow = f.Streets.Last().ActionRows[0].CloneByProto<ActionRow>();
                    raiseRow.Actions.Add(new ActionInFilter(ActionTypes.Raise, false, null));
                    f.Streets.Last().ActionRows[0].Actions.Add(new ActionInFilter(ActionTypes.Call, false, null));
                    f.Streets.Last().ActionRows.Add(raiseRow);
                })
                .Build().Id;

            // Produces "WonHandCases(w) / Cases(c) *  100" under the name "<filter name> & Won".
            // For example, 12 won out of 40 cases gives 30. The denominator is looked up by name,
            // so the faced-action clone must be findable under facedActionName once built.
            return Name(PackageNameHelper.AddSuffix(filter.Name, " & Won"))
                .WonHandCases(wonFilterId)
                .Divide
                .Cases(lastActionIsCall ? filter.Name : facedActionName)
                .MultiplyBy100;
        }

        /// <summary>
        /// Builds expression stat which divides sum of cases of <paramref name="filter1"/> and <paramref name="filter2"/> by sum of opps of <paramref name="filter1"/> and <paramref name="filter2"/>
        /// </summary>
        /// <param name="filter1"></param>
        /// <param name="filter2"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder CasesDividedByOpps(Filter filter1, Filter filter2)
        {
            // Produces "(Cases(a) + Cases(b)) / (Opps(a) + Opps(b)) *  100". For example, cases 3
            // and 5 over opps 20 and 20 gives 8 / 40 * 100 = 20. Ids are appended as a, b, a, b,
            // so filterIds holds duplicates.
            return _(x => x.Cases(filter1.Id)
                            .Plus.Cases(filter2.Id))
                    .Divide.
                     _(x => x.Opps(filter1.Id)
                            .Plus.Opps(filter2.Id))
                            .MultiplyBy100;
        }

        /// <summary>
        /// Builds expression stat which divides sum of cases of <paramref name="filter1"/>, <paramref name="filter2"/> and <paramref name="filter3"/> by sum of opps of <paramref name="filter1"/>, <paramref name="filter2"/> and <paramref name="filter3"/>
        /// </summary>
        /// <param name="filter1"></param>
        /// <param name="filter2"></param>
        /// <param name="filter3"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder CasesDividedByOpps(string filter1, string filter2, string filter3)
        {
            // Each name is resolved separately before the call, so an unknown name aborts before
            // the builder text changes.
            return CasesDividedByOpps(Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filter1), Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filter2), Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filter3));
        }
        /// <summary>
        /// Builds expression stat which divides sum of cases of <paramref name="filter1"/>, <paramref name="filter2"/> and <paramref name="filter3"/> by sum of opps of <paramref name="filter1"/>, <paramref name="filter2"/> and <paramref name="filter3"/>
        /// </summary>
        /// <param name="filter1"></param>
        /// <param name="filter2"></param>
        /// <param name="filter3"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder CasesDividedByOpps(StatBuilder filter1, StatBuilder filter2, StatBuilder filter3)
        {
            return CasesDividedByOpps(filter1.Build(), filter2.Build(), filter3.Build());
        }

        /// <summary>
        /// Builds expression stat which divides sum of cases of <paramref name="filter1"/>, <paramref name="filter2"/> and <paramref name="filter3"/> by sum of opps of <paramref name="filter1"/>, <paramref name="filter2"/> and <paramref name="filter3"/>
        /// </summary>
        /// <param name="filter1"></param>
        /// <param name="filter2"></param>
        /// <param name="filter3"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder CasesDividedByOpps(Filter filter1, Filter filter2, Filter filter3)
        {
            // Same shape with three terms. Ids land in filterIds as a, b, c, a, b, c.
            return _(x => x.Cases(filter1.Id)
                            .Plus.Cases(filter2.Id)
                            .Plus.Cases(filter3.Id))
                    .Divide.
                     _(x => x.Opps(filter1.Id)
                            .Plus.Opps(filter2.Id)
                            .Plus.Opps(filter3.Id))
                            .MultiplyBy100;
        }

        /// <summary>
        /// Replaces every filter of the expression with its "Raised 1st" to "3Bet" variant and renames "Raised 1st" to "Did 3Bet".
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder Raise1stTo3Bet()
        {
            // Gets one clone per distinct id, so duplicates in filterIds collapse after this call.
            List<int> newIds = new List<int>();
            var idMap = new Dictionary<int, int>();
            // Distinct keeps an id used by both Cases and Opps from being cloned twice. Both
            // occurrences in the text then map to the same clone.
            foreach (var filterId in filterIds.Distinct())
            {
                var filter = filterId.GetEntityOrThrow<Filter>();
                var builder = Filter.Clone(filter, null).Raised1stTo3Bet().Build();
                newIds.Add(builder.Id);

                idMap[filter.Id] = builder.Id;
            }

            // The text is rewritten using the old ids before filterIds is swapped. Every id in the
            // text has an entry in idMap, since filterIds covers them all.
            previousExpression = ReplaceFilterIds(previousExpression, idMap);
            filterIds = newIds;
            // A name must already be set, because Replace is called on it unconditionally.
            return ChangeName(n => n.Replace("Raised 1st", "Did 3Bet"));
        }

        /// <summary>
        /// Replaces every filter of the expression with its "Called Raise" to "Called 3Bet" variant and renames "Called Raise" to "Called 3Bet".
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionBuilder CallRaiseToCall3Bet()
        {
            // Same steps as Raise1stTo3Bet, using the CallRaiseToCall3Bet transform on each clone.
            List<int> newIds = new List<int>();
            var idMap = new Dictionary<int, int>();
            foreach (var filterId in filterIds.Distinct())
            {
                var filter = filterId.GetEntityOrThrow<Filter>();

                var builder = Filter.Clone(filter, null).CallRaiseToCall3Bet().Build();
                newIds.Add(builder.Id);

                idMap[filter.Id] = builder.Id;
            }
            previousExpression = ReplaceFilterIds(previousExpression, idMap);
            filterIds = newIds;
            // A name must already be set, because Replace is called on it unconditionally.
            return ChangeName(n => n.Replace("Called Raise", "Called 3Bet"));
        }

        /// <summary>
        /// Substitution is single-pass against the original text, so mappings 4→9 and 9→4 swap the
        /// ids instead of chaining. For example, "Cases(4) / Opps(4)" with {4→11} becomes
        /// "Cases(11) / Opps(11)".
        /// </summary>
        private static string ReplaceFilterIds(string expression, Dictionary<int, int> idMap)
        {
            // Matches digits only when a letter plus "(" comes before them and ")" after them.
            // Group parentheses and plain numbers are skipped, and ids absent from idMap are kept
            // as they are.
            return Regex.Replace(expression, @"(?<=[A-Za-z]\()\d+(?=\))",
                m => idMap.TryGetValue(int.Parse(m.Value), out var newId) ? newId.ToString() : m.Value);
        }

        #endregion
    }
}
