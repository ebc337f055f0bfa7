using System.IO;
using Common;
using Xunit;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Model;

namespace ZenreVex.Tests.Import
{
	/// <summary>
	/// An expression stat is evaluated by ExpressionHelper with NCalc: its functions (value, cases, opps, ...) read the
	/// stats that import built for the filters named by id; the short ids come from the program's FilterIdRepositoryForTests.
	/// </summary>
	public class ExpressionStatTests
	{
		private static readonly GameTypeStatData Stats;

		static ExpressionStatTests()
		{
			Workflow.RegisterInstance<FilterIdRepository>(new FilterIdRepositoryForTests());
			var filters = new Repository<Filter>(new SaveLoadObjectProto(), Path.GetTempPath(), ".flt", Path.GetTempPath());
			filters.AddObject(new Filter { Id = 9, Name = "exists, no hands yet" });
			Workflow.RegisterInstance(filters);

			Stats = new GameTypeStatData();
			Stats.AddStatData(7, new StatData { Cases = 1, Opportunities = 4 });
			Stats.AddStatData(8, new StatData { Cases = 3, Opportunities = 6, VsHeroCases = 2 });
		}

		[Theory]
		[InlineData("Value(7) + value(8) / 2", 50.0)]
		[InlineData("cases(8) * 10 + opps(7) - VsHeroCases(8)", 32)]
		[InlineData("if(opps(7) >= 4, cases(8) > cases(7), false)", true)]
		[InlineData("value(9) + cases(7)", 1)]
		public void ExpressionIsEvaluatedFromTheStatsOfItsFilters(string expression, object expected)
		{
			Assert.Equal(expected, ExpressionHelper.Evaluate(new StatisticalExpression(expression, new[] { 7, 8, 9 }), Stats));
		}

		[Fact]
		public void ExpressionNamingNoFilterIsNotEvaluated()
		{
			Assert.Null(ExpressionHelper.TryEvaluate(new StatisticalExpression("value(7) + value(10)", new[] { 7, 10 }), Stats));
			Assert.Throws<System.InvalidOperationException>(() => ExpressionHelper.TestEvaluate(new StatisticalExpression("value(10)", new[] { 10 })));
			Assert.Equal(2d, ExpressionHelper.TestEvaluate(new StatisticalExpression("value(9) + cases(9)", new[] { 9 })));
		}

		[Fact]
		public void ReplacingAFilterLeavesTheOtherFiltersIds()
		{
			var expression = new StatisticalExpression("value(1) + value(12)", new[] { 1, 12 });

			expression.ReplaceFilter(7, 1);

			Assert.Equal("value(7) + value(12)", expression.Value);
			Assert.Equal(new[] { 7, 12 }, expression.FiltersIds);
		}
	}
}
