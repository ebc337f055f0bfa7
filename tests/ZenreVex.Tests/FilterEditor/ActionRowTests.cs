using System.Linq;
using Xunit;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Tests.FilterEditor
{
	/// <summary>A street of the filter editor's action tab: a row of actions removed by its Remove row button.</summary>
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
	}
}
