using System.Linq;
using Xunit;
using ZenreVex.Model;
using ZenreVex.Poker;
using ZenreVex.PopupHudEditor;

namespace ZenreVex.Tests.PopupHudEditor
{
	/// <summary>The editor's Properties panel with several cells selected shows the stat page's
	/// DefaultDisplayOptionsProvider (StatPageViewModel.SelectedPropertiesProvider) in DisplayOptionsView; "Mass apply" puts
	/// its options on each selected cell's DisplayOptionsViewModel, whose GetModel StatsTableCellViewModel.GetModel saves as
	/// StatsTableCell.DisplayOptions. (The cell, its view model and the options' protobuf copy load WPF types: Windows only.)</summary>
	public class DisplayOptionsPanelTests
	{
		[Fact]
		public void PositionsAndRoomsSetInThePanelAreTheOptionsApplied()
		{
			DisplayOptionsViewModel several = new DefaultDisplayOptionsProvider().DisplayOptions;

			several.PlayersPositions.UncheckAllCommand.Execute(null);
			several.PlayersPositions.IsBB = true;
			several.RoomsDialog.Rooms.Single(x => x.Entity == Rooms.PokerStars).IsSelected = false;

			DisplayOptions applied = several.GetModel();
			Assert.Equal(Positions.BB, applied.Position);
			Assert.Equal(new[] { Rooms.PokerStars }, applied.ExcludingRooms);
			Assert.False(applied.IsDefault());
		}
	}
}
