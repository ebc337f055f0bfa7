using System.Linq;
using Xunit;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Tests.FilterEditor
{
	/// <summary>A street of the filter editor's action tab: a row of actions removed by its Remove row button, an action's details saved.</summary>
	public class ActionRowTests
	{
		[Fact]
		public void RemovedActionRowIsNotSaved()
		{
			var flop = new StreetFilterOptionsViewModel(new StreetFilterOptions(), Streets.Flop, new UndoRedoManager());
			flop.ActionRows[0].AddNewActionCommand.Execute(FilterActionTypes.PlayerBets);
			Assert.Single(flop.GetModel().ActionRows);

			flop.RemoveActionRowCommand.Execute(flop.ActionRows[0]);

			Assert.Empty(flop.GetModel().ActionRows);
			Assert.True(flop.ActionRows.Single().IsActionsEmpty);
		}

		[Fact]
		public void ActionsPotBeforeActionRangeIsSaved()
		{
			var flop = new StreetFilterOptionsViewModel(new StreetFilterOptions(), Streets.Flop, new UndoRedoManager());
			flop.ActionRows[0].AddNewActionCommand.Execute(FilterActionTypes.PlayerBets);

			flop.ActionRows[0].Actions[0].PotBeforeActionRange.Left = 10;

			Assert.Equal(10, flop.GetModel().ActionRows.Single().Actions.Single().Pars[ActionParameters.PotBeforeActionLeft]);
		}

		[Fact]
		public void EmptiedLastActionRowIsKept()
		{
			var flop = new StreetFilterOptionsViewModel(new StreetFilterOptions(), Streets.Flop, new UndoRedoManager());
			flop.ActionRows[0].AddNewActionCommand.Execute(FilterActionTypes.PlayerBets);
			flop.RemoveActionRowCommand.Execute(flop.ActionRows[1]);

			flop.ActionRows[0].RemoveActionCommand.Execute(flop.ActionRows[0].Actions[0]);

			Assert.True(flop.ActionRows.Single().IsActionsEmpty);
		}

		[Fact]
		public void LastActionsPassOverAnEmptyRowAndAStreetTheFilterLacks()
		{
			var flop = new StreetFilterOptionsViewModel(new StreetFilterOptions(), Streets.Flop, new UndoRedoManager());
			flop.ActionRows[0].AddNewActionCommand.Execute(FilterActionTypes.PlayerBets);
			StreetFilterOptions flopModel = flop.GetModel();
			flopModel.ActionRows.Add(new ActionRow());
			var filter = new Filter { Streets = { flopModel } };

			Assert.Equal(ActionTypes.Bet, filter.GetLastActions(Streets.Flop).Single().Type);
			Assert.Empty(filter.GetLastPreflopActions());
		}
	}
}
