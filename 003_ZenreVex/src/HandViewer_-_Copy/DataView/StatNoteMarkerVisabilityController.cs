/*
 * Overlays a 5x5 note marker on the top-right corner of a stat marker's grid cell. When the marker
 * loads, the rectangle is created if the data lists the filter among those with notes. A
 * notes-saved event for the same filter and player creates it if needed, then shows or collapses
 * it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class StatNoteMarkerVisibilityController
    {
        /// <summary>
        /// Attached property that stores a controller on any DependencyObject through the Get/Set
        /// pair below.
        /// </summary>
        public static readonly DependencyProperty StatNoteMarkerVisibilityControllerProperty = DependencyProperty.RegisterAttached("StatNoteMarkerVisibilityController", typeof(StatNoteMarkerVisibilityController), typeof(StatNoteMarkerVisibilityController), new PropertyMetadata());

        private readonly FrameworkElement marker;
        private readonly int filterId;
        private readonly int column;
        private readonly int row;
        private readonly int rowSpan;
        private readonly int columnSpan;
        private readonly NicknameRoom nicknameRoom;
        private readonly StatisticsViewData data;
        /// <summary>
        /// Set once the rectangle has been added, so a later save event reuses it instead of adding
        /// a second one.
        /// </summary>
        private bool subscribed;
        private Rectangle noteRect;

        public static StatNoteMarkerVisibilityController GetStatNoteMarkerVisibilityController(DependencyObject obj)
        {
            return (StatNoteMarkerVisibilityController)obj.GetValue(StatNoteMarkerVisibilityControllerProperty);
        }

        public static void SetStatNoteMarkerVisibilityController(DependencyObject obj, StatNoteMarkerVisibilityController value)
        {
            obj.SetValue(StatNoteMarkerVisibilityControllerProperty, value);
        }

        private void NotesOnNotesSaved(NotesSavedEventArgs a)
        {
            // Saves for other filters or players are ignored.
            if (a.FilterId == filterId && Equals(a.Player, nicknameRoom))
            {
                if (!subscribed)
                {
                    noteRect = CreateNoteRect();
                }

                // Visibility follows the current notes, so deleting the last note for this filter
                // collapses the marker.
                noteRect.Visibility = data.PlayerNotes.Notes.Any(x => x.FilterId == filterId) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void Marker_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes this run only on the first load.
            marker.Loaded -= Marker_Loaded;

            // A null data or set gives null rather than true, so no rectangle is created.
            if (data?.FilterIdsWithNotes?.Contains(filterId) == true)
            {
                noteRect = CreateNoteRect();
            }
        }

        private Rectangle CreateNoteRect()
        {
            Rectangle noteRect;
            {
                noteRect = new Rectangle
                {
                    Fill = BrushCache.Default.GetBrush(ConfigNotes.I.StatNoteMarkerBrush),
                    Width = 5,
                    Height = 5,
                    IsHitTestVisible = false,
                    VerticalAlignment = VerticalAlignment.Top,
                    HorizontalAlignment = HorizontalAlignment.Right
                };

                // Placed in the parent Grid at the marker's cell and span, so it sits over the
                // marker's corner.
                marker.FindParent<Grid>().AddChild(noteRect, column, row, rowSpan, columnSpan);

                subscribed = true;
            }

            return noteRect;
        }
    }
}
