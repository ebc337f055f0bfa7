/*
 * Draws a win graph in WPF. WinGraphLines renders up to four series as line segments joining
 * consecutive WinGraphPoint entries, and WinGraphHighlightedPoints draws a small dot on each
 * visible series at one chosen point. Both elements take the same four visibility flags, and every
 * value pair is passed to Scale with the element's RenderSize before drawing.
 * WinGraphLinesViewModel holds the point list and flags, and HighlightPoint turns a horizontal
 * position into the highlighted point, announcing the change; UnhighlightPoint clears it.
 * GraphLineMarker is a small observable item with a brush string, a name and an active flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Only IsActive raises a change notification. Brush and Name are plain auto-properties, so
    /// later changes to them are not announced to bindings.
    /// </summary>
    public class GraphLineMarker : global::Common.ObservableObject
    {
        public string Brush { get; set; }
        public string Name { get; set; }

        private bool isActive;
        public bool IsActive
        {
            set
            {
                this.isActive = value;
                RaisePropertyChanged("IsActive");
            }
            get { return this.isActive; }
        }
    }

    /// <summary>
    /// Draws one dot per visible series at HighlightedPoint. It shares the same X with the lines,
    /// and its Y is the series value.
    /// </summary>
    public class WinGraphHighlightedPoints : FrameworkElement
    {
        public static readonly DependencyProperty HighlightedPointProperty =
        DependencyProperty.Register("HighlightedPoint", typeof(WinGraphPoint?), typeof(WinGraphHighlightedPoints),
            new FrameworkPropertyMetadata(default(WinGraphPoint?), FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// This metadata has no AffectsRender flag, unlike the others. Changing Foreground alone
        /// does not redraw the dots until something else invalidates rendering.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(Brush), typeof(WinGraphHighlightedPoints),
                new PropertyMetadata());

        public static readonly DependencyProperty IsNetWonVisibleProperty =
            DependencyProperty.Register("IsNetWonVisible", typeof(bool), typeof(WinGraphHighlightedPoints),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsAllinEvVisibleProperty =
            DependencyProperty.Register("IsAllinEvVisible", typeof(bool), typeof(WinGraphHighlightedPoints),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsWonAtSdVisibleProperty =
            DependencyProperty.Register("IsWonAtSdVisible", typeof(bool), typeof(WinGraphHighlightedPoints),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsWonWithoutSdVisibleProperty =
            DependencyProperty.Register("IsWonWithoutSdVisible", typeof(bool), typeof(WinGraphHighlightedPoints),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public WinGraphPoint? HighlightedPoint
        {
            get { return (WinGraphPoint?)GetValue(HighlightedPointProperty); }
            set { SetValue(HighlightedPointProperty, value); }
        }

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public bool IsNetWonVisible
        {
            get { return (bool)GetValue(IsNetWonVisibleProperty); }
            set { SetValue(IsNetWonVisibleProperty, value); }
        }

        public bool IsAllinEvVisible
        {
            get { return (bool)GetValue(IsAllinEvVisibleProperty); }
            set { SetValue(IsAllinEvVisibleProperty, value); }
        }

        public bool IsWonAtSdVisible
        {
            get { return (bool)GetValue(IsWonAtSdVisibleProperty); }
            set { SetValue(IsWonAtSdVisibleProperty, value); }
        }

        public bool IsWonWithoutSdVisible
        {
            get { return (bool)GetValue(IsWonWithoutSdVisibleProperty); }
            set { SetValue(IsWonWithoutSdVisibleProperty, value); }
        }

        /// <summary>
        /// A null HighlightedPoint draws nothing. Otherwise, each enabled flag adds a filled circle
        /// of radius 2.5 with no outline. The circle sits at (X, series value) after Scale with the
        /// current RenderSize, so the dots line up with WinGraphLines when both elements have the
        /// same size.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (HighlightedPoint == null)
                return;

            if (IsNetWonVisible)
                drawingContext.DrawEllipse(Foreground, null, new Point(HighlightedPoint.Value.X, HighlightedPoint.Value.AmountWon).Scale(RenderSize.Width, RenderSize.Height), 2.5, 2.5);

            if (IsAllinEvVisible)
                drawingContext.DrawEllipse(Foreground, null, new Point(HighlightedPoint.Value.X, HighlightedPoint.Value.AllinEv).Scale(RenderSize.Width, RenderSize.Height), 2.5, 2.5);

            if (IsWonAtSdVisible)
                drawingContext.DrawEllipse(Foreground, null, new Point(HighlightedPoint.Value.X, HighlightedPoint.Value.AmountWonAtSd).Scale(RenderSize.Width, RenderSize.Height), 2.5, 2.5);

            if (IsWonWithoutSdVisible)
                drawingContext.DrawEllipse(Foreground, null, new Point(HighlightedPoint.Value.X, HighlightedPoint.Value.AmountWonWithoutSd).Scale(RenderSize.Width, RenderSize.Height), 2.5, 2.5);
        }
    }

    /// <summary>
    /// Renders the series as polylines built from separate segments, one pen per series.
    /// </summary>
    public class WinGraphLines : FrameworkElement
    {
        /// <summary>
        /// AffectsRender reacts only when a new list is assigned. Adding to or editing the same
        /// List instance does not trigger a redraw.
        /// </summary>
        public static readonly DependencyProperty PointsProperty =
        DependencyProperty.Register("Points", typeof(List<WinGraphPoint>), typeof(WinGraphLines),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsNetWonVisibleProperty =
            DependencyProperty.Register("IsNetWonVisible", typeof(bool), typeof(WinGraphLines),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsAllinEvVisibleProperty =
            DependencyProperty.Register("IsAllinEvVisible", typeof(bool), typeof(WinGraphLines),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsWonAtSdVisibleProperty =
            DependencyProperty.Register("IsWonAtSdVisible", typeof(bool), typeof(WinGraphLines),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsWonWithoutSdVisibleProperty =
            DependencyProperty.Register("IsWonWithoutSdVisible", typeof(bool), typeof(WinGraphLines),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        private static Pen pen1;
        private static Pen pen2;
        private static Pen pen3;
        private static Pen pen4;

        /// <summary>
        /// Each pen is built once and frozen. A frozen Freezable cannot change and skips change
        /// tracking, so all instances can share these static pens during rendering.
        /// </summary>
        static WinGraphLines()
        {
            // Create the resources:
            pen1 = new Pen("#11bb73".ToBrush(), 2.0);
            pen1.Freeze();
            pen2 = new Pen("#fdff51".ToBrush(), 2.0);
            pen2.Freeze();
            pen3 = new Pen("#3c9ff4".ToBrush(), 2.0);
            pen3.Freeze();
            pen4 = new Pen("#e53e74".ToBrush(), 2.0);
            pen4.Freeze();
        }

        public List<WinGraphPoint> Points
        {
            get { return (List<WinGraphPoint>)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }

        public bool IsNetWonVisible
        {
            get { return (bool)GetValue(IsNetWonVisibleProperty); }
            set { SetValue(IsNetWonVisibleProperty, value); }
        }

        public bool IsAllinEvVisible
        {
            get { return (bool)GetValue(IsAllinEvVisibleProperty); }
            set { SetValue(IsAllinEvVisibleProperty, value); }
        }

        public bool IsWonAtSdVisible
        {
            get { return (bool)GetValue(IsWonAtSdVisibleProperty); }
            set { SetValue(IsWonAtSdVisibleProperty, value); }
        }

        public bool IsWonWithoutSdVisible
        {
            get { return (bool)GetValue(IsWonWithoutSdVisibleProperty); }
            set { SetValue(IsWonWithoutSdVisibleProperty, value); }
        }

        /// <summary>
        /// Walks the points in list order and draws a segment from each point to the next for every
        /// visible series.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // This default value is replaced by Points[0] before any use. With null or empty
            // Points nothing is drawn.
            WinGraphPoint last = new WinGraphPoint();

            if (Points != null && Points.Count != 0)
            {
                last = Points[0];

                // The loop starts at 1 because each segment needs a previous point. A single-point
                // list therefore draws nothing. Four points give three segments per visible
                // series.
                for (int i = 1; i < Points.Count; i++)
                {
                    WinGraphPoint current = Points[i];

                    if (IsNetWonVisible)
                        drawingContext.DrawLine(pen1, new Point(last.X, last.AmountWon).Scale(RenderSize.Width, RenderSize.Height), new Point(current.X, current.AmountWon).Scale(RenderSize.Width, RenderSize.Height));

                    if (IsAllinEvVisible)
                        drawingContext.DrawLine(pen2, new Point(last.X, last.AllinEv).Scale(RenderSize.Width, RenderSize.Height), new Point(current.X, current.AllinEv).Scale(RenderSize.Width, RenderSize.Height));

                    if (IsWonAtSdVisible)
                        drawingContext.DrawLine(pen3, new Point(last.X, last.AmountWonAtSd).Scale(RenderSize.Width, RenderSize.Height), new Point(current.X, current.AmountWonAtSd).Scale(RenderSize.Width, RenderSize.Height));

                    if (IsWonWithoutSdVisible)
                        drawingContext.DrawLine(pen4, new Point(last.X, last.AmountWonWithoutSd).Scale(RenderSize.Width, RenderSize.Height), new Point(current.X, current.AmountWonWithoutSd).Scale(RenderSize.Width, RenderSize.Height));

                    // Carries the current point forward so the next segment starts where this one
                    // ended.
                    last = current;
                }
            }
        }
    }

    /// <summary>
    /// Only HighlightedPoint raises change notifications. Points and the visibility flags are set
    /// once through the constructor, and later assignments to them are not announced.
    /// </summary>
    public class WinGraphLinesViewModel : global::Common.ObservableObject
    {
        public WinGraphLinesViewModel(List<WinGraphPoint> points, bool isNetWonVisible, bool isAllinEvVisible, bool isWonAtSdVisible, bool isWonWithoutSdVisible)
        {
            Points = points;
            IsNetWonVisible = isNetWonVisible;
            IsAllinEvVisible = isAllinEvVisible;
            IsWonAtSdVisible = isWonAtSdVisible;
            IsWonWithoutSdVisible = isWonWithoutSdVisible;
        }

        public List<WinGraphPoint> Points { get; set; }
        public bool IsNetWonVisible { get; set; }
        public bool IsAllinEvVisible { get; set; }
        public bool IsWonAtSdVisible { get; set; }
        public bool IsWonWithoutSdVisible { get; set; }

        private WinGraphPoint? highlightedPoint;
        public WinGraphPoint? HighlightedPoint
        {
            get { return highlightedPoint; }
            set
            {
                this.highlightedPoint = value;
                RaisePropertyChanged("HighlightedPoint");
            }
        }

        /// <summary>
        /// Picks the point whose X is nearest to pointX and stores it in HighlightedPoint. pointX
        /// is compared directly with the point X values, with 0 and 1 as the clamp bounds. Points
        /// must be set, because Count is read before any other check.
        /// </summary>
        public void HighlightPoint(double pointX)
        {
            if (Points.Count == 0)
                return;
            // With one point there is nothing to choose between, whatever pointX is.
            if (Points.Count == 1)
            {
                HighlightedPoint = Points[0];
                return;
            }
            
            // Positions at or beyond the bounds clamp to the first or last point without scanning.
            // For example, -0.2 gives Points[0] and 1.3 gives the last point.
            if (pointX <= 0)
            {
                HighlightedPoint = Points[0];
                return;
            }
            else if (pointX >= 1)
            {
                HighlightedPoint = Points.Last();
                return;
            }

            // The scan stops at the first point whose distance is larger than the previous one and
            // returns that previous point, so it finds the nearest point only when X values
            // ascend. Example: X = 0, 0.25, 0.5, 0.75 and pointX = 0.4 give distances 0.4, 0.15,
            // 0.1, 0.35; 0.35 > 0.1, so Points[2] is chosen. On i = 0 the comparison with
            // double.MaxValue is false, so i - 1 is never -1.
            double minDeltaX = double.MaxValue;
            for (int i = 0; i < Points.Count; i++)
            {
                double deltaX = Math.Abs(Points[i].X - pointX);
                // Equal distances do not stop the scan, so a tie goes to the later point. For
                // example, pointX 0.375 between 0.25 and 0.5 picks 0.5.
                if (deltaX > minDeltaX)
                {
                    HighlightedPoint = Points[i - 1];
                    return;
                }
                minDeltaX = deltaX;
            }

            // Reached when the distance never grew, meaning pointX lies nearest the final point.
            HighlightedPoint = Points.Last();
        }

        /// <summary>
        /// Setting null makes a bound WinGraphHighlightedPoints draw nothing, because its OnRender
        /// returns early on null.
        /// </summary>
        public void UnhighlightPoint()
        {
            HighlightedPoint = null;
        }
    }

}
