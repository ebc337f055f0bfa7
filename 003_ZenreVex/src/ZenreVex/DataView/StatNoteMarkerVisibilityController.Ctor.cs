using System.Windows;
using Common;

namespace ZenreVex.DataView
{
    public partial class StatNoteMarkerVisibilityController
    {
        /// <summary>
        /// Shows the stat's note marker in the marker's grid cell once loaded when the player has notes on the stat,
        /// and again whenever notes on the stat are saved.
        /// </summary>
        public StatNoteMarkerVisibilityController(FrameworkElement marker, StatisticsViewData data, int filterId, int column, int row, int columnSpan, int rowSpan)
        {
            this.marker = marker;
            this.data = data;
            this.filterId = filterId;
            this.column = column;
            this.row = row;
            this.columnSpan = columnSpan;
            this.rowSpan = rowSpan;
            nicknameRoom = data.Player;

            marker.Loaded += Marker_Loaded;
            Workflow.EventAggregator.GetEvent<NotesOnStatSaved>().Subscribe(NotesOnNotesSaved);
        }
    }
}
