using System.Linq;
using Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class ColorMarkerDialogViewModel
    {
        /// <summary>
        /// The colour marker the user set on the player (saved when the window closes if changed) and the markers to choose from.
        /// </summary>
        public ColorMarkerDialogViewModel(NicknameRoom player, GameTypeOption gameType, StatisticsViewContext context)
        {
            colorMarkersProvider = Workflow.Get<IColorMarkersProvider>();
            Player = player;
            GameType = gameType;
            AvailableColorMarkers = ConfigColorMarkers.I.ColorMarkers.ToList();

            initialColorMarker = colorMarkersProvider?.GetMarkerSetByUser(player);
            // the list shows the configured marker the player's marker stands for (found by Id, as ColorMarkersProvider.GetMarker does)
            colorMarker = initialColorMarker == null ? null : AvailableColorMarkers.FirstOrDefault(x => x.Id == initialColorMarker.Id);

            PropertyChanged += ColorMarkerDialogViewModel_PropertyChanged;
        }
    }
}
