using System.Linq;
using Common;
using Xunit;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.DataView;
using ZenreVex.Poker;
using ZenreVex.Tests.Database;

namespace ZenreVex.Tests.DataView
{
	/// <summary>The colour marker dialog of the popup and the notes icon: the marker chosen is saved when its window
	/// closes (OnParentWindowClosing), and the player's marker is then found among the configured ones.</summary>
	public class ColorMarkerDialogTests
	{
		[Fact]
		public void MarkerChosenAgainInTheDialogIsSavedAndFoundForThePlayer()
		{
			ConfigDbServer config = TestDatabase.Create();
			var configured = ConfigColorMarkers.I.ColorMarkers;
			ConfigColorMarkers.I.ColorMarkers = new ConfigColorMarkers().Default().ColorMarkers; // a fresh install's Reg and Fish
			try
			{
				var repository = new ColorMarkersRepository();
				repository.LoadAll();
				Workflow.RegisterInstance(new PlayersBaseStatsRepository()); // as DatabaseModule registers it before the RegHelper
				Workflow.RegisterInstance<IColorMarkersProvider>(new ColorMarkersProvider(repository, new RegHelper()));
				var player = new NicknameRoom("calling station", Rooms.PokerStars);

				var dialog = new ColorMarkerDialogViewModel(player, null, null);
				Assert.Null(dialog.ColorMarker);
				dialog.ColorMarker = dialog.AvailableColorMarkers.Single(x => x.IsReg);
				dialog.OnParentWindowClosing();

				var reopened = new ColorMarkerDialogViewModel(player, null, null);
				Assert.Same(reopened.AvailableColorMarkers.Single(x => x.IsReg), reopened.ColorMarker); // the list shows it
				reopened.ColorMarker = reopened.AvailableColorMarkers.Single(x => !x.IsReg);
				reopened.OnParentWindowClosing();

				var restarted = new ColorMarkersRepository();
				restarted.LoadAll();
				ColorMarkerResult marker = new ColorMarkersProvider(restarted, null).GetMarker(player, null);
				Assert.Equal("Fish", marker.ColorMarker.Description);
				Assert.False(marker.IsAutomated);
			}
			finally
			{
				ConfigColorMarkers.I.ColorMarkers = configured;
				TestDatabase.Drop(config);
			}
		}
	}
}
