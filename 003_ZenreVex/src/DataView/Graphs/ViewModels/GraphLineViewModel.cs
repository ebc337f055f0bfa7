/*
 * One graph line: its points, colour, name, and an optional highlighted point that is announced to
 * bindings. HighlightPoint picks a point by its horizontal distance from a given X, and
 * UnhighlightPoint clears it. Points, Brush and GraphName change silently.
 */
using System.Collections.Generic;
using System.Windows;
using Common;

namespace ZenreVex.DataView
{
    public class GraphLineViewModel : ObservableObject
    {
        private string _graphName;
        private List<Point> _points;
        private string _brush;
        private Point? _highlightedPoint;

        public string GraphName
        {
            get => _graphName;
            set => _graphName = value;
        }

        public List<Point> Points
        {
            get => _points;
            set => _points = value;
        }

        public string Brush
        {
            get => _brush;
            set => _brush = value;
        }

        /// <summary>
        /// This constructor leaves Points null, so Points must be assigned before HighlightPoint is
        /// called.
        /// </summary>
        public GraphLineViewModel()
        {
        }

        public GraphLineViewModel(List<Point> points, string brush, string graphName)
        {
            Points = points;
            Brush = brush;
            GraphName = graphName;
        }

        public Point? HighlightedPoint
        {
            get => _highlightedPoint;
            set
            {
                _highlightedPoint = value;
                RaisePropertyChanged(nameof(HighlightedPoint));
            }
        }

        public void HighlightPoint(double pointX)
        {
            // The key is the horizontal distance only, and Y is ignored. For points with X 0.1,
            // 0.4 and 0.7 and a pointX of 0.5, the keys are 0.4, 0.1 and 0.2.
            HighlightedPoint = Points.WithMinValue(point => System.Math.Abs(point.X - pointX));
        }

        public void UnhighlightPoint()
        {
            HighlightedPoint = null;
        }
    }
}
