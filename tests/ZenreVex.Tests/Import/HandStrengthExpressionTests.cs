using Xunit;

namespace ZenreVex.Tests.Import
{
	/// <summary>
	/// The hand strength filters' expressions (HandStrengthAnalyzer joins each condition's "true"/"false" with and/or)
	/// are evaluated by NCalc.
	/// </summary>
	public class HandStrengthExpressionTests
	{
		[Fact]
		public void ConditionsJoinedByAndOrAreEvaluated()
		{
			Assert.True(HandStrengthExpressionHelper.Evaluate("TRUE and (false or true)"));
			Assert.False(HandStrengthExpressionHelper.Evaluate("true and false"));
			Assert.False(HandStrengthExpressionHelper.Evaluate("(true or false) and (false or (true and false))"));
		}

		[Fact]
		public void CardWithAnEmptyNestedCardGetsItsProxy()
		{
			var card = new ZenreVex.Model.HandStrengthCard();
			card.Items.Add(new ZenreVex.Model.HandStrengthCard());

			Assert.Equal("()", card.GetHandStrengthProxy(() => 1).Exression);
		}
	}
}
