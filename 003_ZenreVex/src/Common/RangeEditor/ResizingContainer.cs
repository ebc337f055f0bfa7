/*
 * Hosts thumbs found in the template's RootGrid and forwards their drags to the bound
 * DragObserver. Starting a drag adds a shadow effect and lifts the parent to ZIndex 1. Each delta
 * passes the offsets together with the dragged thumb's horizontal and vertical alignment.
 * Completion clears the effect and drops the parent back to ZIndex 0. Entering any thumb fades all
 * thumbs in, and leaving fades them all out. Handlers are attached in OnApplyTemplate, so nothing
 * is wired until the template is applied.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Common;
using Gurock.SmartInspect;

namespace ZenreVex.Common
{
    public class ResizingContainer : Control
    {
        public static readonly DependencyProperty DragObserverProperty = DependencyProperty.Register(nameof(DragObserver), typeof(IDragObserverViewModel), typeof(ResizingContainer), new PropertyMetadata(null));

        public IDragObserverViewModel DragObserver
        {
            get => (IDragObserverViewModel)GetValue(DragObserverProperty);
            set => SetValue(DragObserverProperty, value);
        }

        /// <summary>
        /// Returns null before the template is applied or when no part named RootGrid exists.
        /// </summary>
        public Grid RootGrid => GetTemplateChild("RootGrid") as Grid;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            foreach (Thumb thumb in GetChildThumbs().NotNull())
            {
                // Reads the alignment from the sender, so the observer learns which thumb moved
                // without needing a separate handler per thumb.
                thumb.DragDelta += (sender, e) => DragObserver?.OnDragDelta(e.HorizontalChange, e.VerticalChange, (sender as Thumb).HorizontalAlignment, (sender as Thumb).VerticalAlignment);
                thumb.DragStarted += thumb_DragStarted;
                thumb.DragCompleted += thumb_DragCompleted;
                thumb.MouseEnter += thumb_MouseEnter;
                thumb.MouseLeave += thumb_MouseLeave;

                // Runs once per thumb, so it takes effect only when at least one thumb exists.
                SnapsToDevicePixels = false;
            }
        }

        public void thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            Effect = null;

            // Resets the parent to 0 regardless of the ZIndex it had before the drag began.
            if (VisualTreeHelper.GetParent(this) is UIElement parent) { Panel.SetZIndex(parent, 0); }

            if (DragObserver == null) { return; }

            DragObserver.OnDragCompleted();
        }

        public void thumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // The shadow is looked up from the thumb's resources and assigned only if no effect is
            // already set.
            if (Effect == null)
                Effect = (Effect)(sender as Thumb)?.FindResource("DraggingShadow");
            if (VisualTreeHelper.GetParent(this) is UIElement parent) { Panel.SetZIndex(parent, 1); }

            if (DragObserver == null) { return; }

            // Hands over the container's current size as the starting dimensions of the drag.
            DragObserver.OnDragStarted(ActualWidth, ActualHeight);
        }

        public void thumb_MouseLeave(object sender, MouseEventArgs e)
        {
            // Exceptions here are logged and swallowed, whereas the enter handler lets them
            // propagate.
            try
            {
                foreach (Thumb thumb in GetChildThumbs())
                {
                    if (thumb == null)
                    {
                        continue;
                    }
                    thumb.AnimateOpacity(0d, 200, new ExponentialEase { EasingMode = EasingMode.EaseIn });
                }
            }
            catch (System.Exception ex)
            {
                LogSessions.Main.LogException("in ResizingContainer.thumb_mouseLeave", ex);
            }
        }

        public void thumb_MouseEnter(object sender, MouseEventArgs e)
        {
            foreach (Thumb thumb in GetChildThumbs())
            {
                if (thumb == null)
                {
                    continue;
                }
                thumb.AnimateOpacity(1d, 200, new ExponentialEase { EasingMode = EasingMode.EaseOut });
            }
        }

        public IEnumerable<Thumb> GetChildThumbs()
        {
            // Falls back to an empty list so callers can iterate even when RootGrid or its
            // Children is null.
            return RootGrid?.Children?.OfType<Thumb>().Select(child => child) ?? new List<Thumb>();
        }
    }
}
