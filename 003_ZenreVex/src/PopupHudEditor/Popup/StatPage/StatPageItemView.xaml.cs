/*
 * Turns drags of the thumbs inside the item into calls on a drag observer view model, and shows
 * drag and hover feedback. When a drag starts, the item adds a shadow and raises its parent's
 * z-index. Each delta is throttled before it is forwarded with the thumb's alignment, and
 * completing the drag undoes the shadow and z-index. Hovering shows every thumb in RootGrid and
 * hides the selection border.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    public partial class StatPageItemView : UserControl
    {
        public static readonly DependencyProperty IsMouseOverThumbProperty = DependencyProperty.Register("IsMouseOverThumb", typeof(bool), typeof(StatPageItemView), new PropertyMetadata(false));

        public static readonly DependencyProperty DragObserverProperty =
            DependencyProperty.Register("DragObserver", typeof(IDragObserverViewModel),
                typeof(StatPageItemView), new PropertyMetadata(null));


        public bool IsMouseOverThumb
        {
            get { return (bool)GetValue(IsMouseOverThumbProperty); }
            set { SetValue(IsMouseOverThumbProperty, value); }
        }


        public IDragObserverViewModel DragObserver
        {
            get { return (IDragObserverViewModel)GetValue(DragObserverProperty); }
            set { SetValue(DragObserverProperty, value); }
        }

        /// <summary>
        /// Undoes what Thumb_DragStarted set before telling the observer.
        /// </summary>
        private void Thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            Effect = null;
            if (VisualTreeHelper.GetParent(this) is UIElement element)
            {
                Panel.SetZIndex(element, 0);
            }
            DragObserverElement.OnDragCompleted();
        }

        void Thumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // The shadow is looked up only when no effect is set, and FindResource throws if
            // "DraggingShadow" cannot be found.
            if (Effect == null)
            {
                Effect = (Effect)(sender as Thumb).FindResource("DraggingShadow");
            }

            if (VisualTreeHelper.GetParent(this) is UIElement element)
            {
                Panel.SetZIndex(element, 1);
            }

            DragObserverElement.OnDragStarted(ActualWidth, ActualHeight);
        }

        /// <summary>
        /// Time of the last forwarded delta, starting at construction.
        /// </summary>
        DateTime _lastDrag = DateTime.Now;

        void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var timeSinceLastDrag = (DateTime.Now - _lastDrag);
            // Suppose deltas arrive 30 and 60 ms after the last forwarded one: only the 60 ms
            // delta is sent, and the 30 ms change is dropped rather than added to it.
            if (timeSinceLastDrag.TotalMilliseconds < 50)
            {
                return;
            }
            _lastDrag = DateTime.Now;

            DragObserverElement.OnDragDelta(e.HorizontalChange.RoundDeviation(), e.VerticalChange.RoundDeviation(), (sender as Thumb).HorizontalAlignment, (sender as Thumb).VerticalAlignment);
        }

        private void Thumb_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            foreach (var child in RootGrid.Children.OfType<Thumb>())
            {
                child.Opacity = 1;
            }

            SelectionBorder.Opacity = 0;
        }

        private void Thumb_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            foreach (var child in RootGrid.Children.OfType<Thumb>())
            {
                child.Opacity = 0;
            }

            SelectionBorder.Opacity = 1;
        }

        /// <summary>
        /// An explicit DragObserver wins over the DataContext, and one of them must supply the
        /// interface before a drag starts.
        /// </summary>
        private IDragObserverViewModel DragObserverElement => DragObserver ?? DataContext as IDragObserverViewModel;
    }
}
