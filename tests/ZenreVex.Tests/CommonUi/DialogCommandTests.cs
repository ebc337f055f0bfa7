using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using ZenreVex.PopupHudEditor;
using Xunit;

namespace ZenreVex.Tests.CommonUi
{
	public class DialogCommandTests
	{
		[Fact]
		public void OkFollowsContentStateAndHandsBackItsModel()
		{
			var colorViewModel = new ColorDialogViewModel(null);
			var dialog = new OkCancelDialogViewModel<string>(colorViewModel, () => !string.IsNullOrEmpty(colorViewModel.SelectedColor));
			bool succeeded = false;
			dialog.DialogSuccess += () => succeeded = true;

			Assert.False(dialog.OkCommand.CanExecute(null));

			colorViewModel.SelectedColor = "#FF0000";

			Assert.True(dialog.OkCommand.CanExecute(null));
			dialog.OkCommand.Execute(null);
			Assert.True(succeeded);
			Assert.Equal("#FF0000", dialog.DialogResult);
		}

		[Fact]
		public void CheckAllAndUncheckAllTrackAllPositionsSelected()
		{
			var positions = new PositionsDialogViewModel(Positions.BB | Positions.SB);
			Assert.False(positions.IsAllPositionsSelected);

			positions.CheckAllCommand.Execute(null);

			Assert.True(positions.IsAllPositionsSelected);
			Assert.Equal(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 |
			             Positions.CO | Positions.BTN | Positions.SB | Positions.BB, positions.GetModel());

			positions.UncheckAllCommand.Execute(null);

			Assert.False(positions.IsAllPositionsSelected);
			Assert.Equal(Positions.NotDefined, positions.GetModel());
		}
	}
}
