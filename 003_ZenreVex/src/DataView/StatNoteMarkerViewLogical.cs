/*
 * Draws a 5×5 rectangle filled with the configured stat-note brush and ties its visibility to note
 * saves. GetRootView builds the rectangle, applies this logical's properties to it, and subscribes
 * to NotesOnStatSaved. Only saves whose FilterId and Player match this instance then show or hide
 * it.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Shapes;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class StatNoteMarkerViewLogical : FrameworkElementLogical
    {
        public int FilterId;

        private NicknameRoom _player;

        public NicknameRoom Player
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _player;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _player = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override FrameworkElement GetRootView()
        {
            Rectangle rect = new Rectangle
            {
                Fill = BrushCache.Default.GetBrush(ConfigNotes.I.StatNoteMarkerBrush),
                Width = 5,
                Height = 5,
                IsHitTestVisible = false
            };

            this.SetProperties(rect);

            // The handler captures this call's rectangle, so each GetRootView call adds its own
            // subscription. Visibility changes only when a matching save event arrives.
            Workflow.EventAggregator.GetEvent<NotesOnStatSaved>().Subscribe((x) =>
            {
                // The static object.Equals also matches when both players are null.
                if (x.FilterId == FilterId && Equals(x.Player, Player))
                {
                    // A save whose notes list holds no note with this FilterId collapses the
                    // marker. Saving one note with this FilterId shows it again.
                    rect.Visibility =
                        x.PlayerNotes.Notes.Any(a => a.FilterId == FilterId)
                            ? Visibility.Visible
                            : Visibility.Collapsed;
                }
            });
            return rect;
        }
    }
}
