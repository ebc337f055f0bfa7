/*
 * Holds the state a graph view binds to: lines, grid lines, axis units and the value ranges that
 * map the lines' normalized point coordinates back to data values. The view passes the pointer's
 * relative X to OnMouseMove, which makes every line highlight its point there and rebuilds
 * GraphPointDetails with one X value and one Y value per line. OnMouseLeave clears the highlight
 * again. Both handlers return early when the graph was built empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public class GraphViewModel : ObservableObject
    {
        /// <summary>
        /// Data ranges for scaling normalized coordinates in OnMouseMove, where 0 maps to Left and
        /// 1 to Left plus Width.
        /// </summary>
        private readonly Range rangeX;
        private readonly Range rangeY;
        private List<GraphGridLineData> verticalGridLines;
        private List<GraphGridLineData> horizontalGridLines;
        private bool isEmpty;
        private ObservableCollection<GraphLineViewModel> graphLines;
        private bool isPointsHighlighted;
        private GraphPointsDetailsViewModel graphPointDetails;
        private double highlightedPointsX;

        public string UnitsX { get; set; }
        public string UnitsY { get; set; }
        public ObservableCollection<GraphLineViewModel> GraphLines
        {
            get => graphLines;
            set
            {
                graphLines = value;
                RaisePropertyChanged("GraphLines");
            }
        }

        public List<GraphGridLineData> VerticalGridLines
        {
            get => verticalGridLines;
            set
            {
                verticalGridLines = value;
                RaisePropertyChanged("VerticalGridLines");
            }
        }

        public List<GraphGridLineData> HorizontalGridLines
        {
            get => horizontalGridLines;
            set
            {
                horizontalGridLines = value;
                RaisePropertyChanged("HorizontalGridLines");
            }
        }

        public bool IsEmpty
        {
            get => isEmpty;
            set
            {
                isEmpty = value;
                RaisePropertyChanged("IsEmpty");
            }
        }

        public GraphViewModel(List<GraphLineViewModel> graphLines, List<GraphGridLineData> verticalGridLines, List<GraphGridLineData> horizontalGridLines, string unitsX, string unitsY, Range rangeX, Range rangeY)
        {
            // Empty when there are no lines or every line lacks points; this flag is what makes
            // both mouse handlers return early.
            if (graphLines == null || graphLines.Count == 0 || graphLines.All(x => x.Points == null || x.Points.Count == 0))
            {
                IsEmpty = true;
            }

            this.rangeX = rangeX;
            this.rangeY = rangeY;

            VerticalGridLines = verticalGridLines;
            HorizontalGridLines = horizontalGridLines;

            GraphLines = graphLines.ToObservableCollection();

            UnitsX = unitsX;
            UnitsY = unitsY;
        }

        public bool IsPointsHighlighted
        {
            get => isPointsHighlighted;
            set
            {
                isPointsHighlighted = value;
                RaisePropertyChanged("IsPointsHighlighted");
            }
        }

        public GraphPointsDetailsViewModel GraphPointDetails
        {
            get { return graphPointDetails; }
            set
            {
                graphPointDetails = value;
                RaisePropertyChanged("GraphPointDetails");
            }
        }

        public double HighlightedPointsX
        {
            get => highlightedPointsX;
            set
            {
                highlightedPointsX = value;
                RaisePropertyChanged("HighlightedPointsX");
            }
        }

        public void OnMouseMove(double mouseRelativeX)
        {
            // Without points there is nothing to highlight, so no highlight state or details are
            // produced.
            if (IsEmpty)
            {
                return;
            }

            IsPointsHighlighted = true;
            HighlightedPointsX = mouseRelativeX;

            // Each line picks its point for this X first; the details below read
            // HighlightedPoint.Value from the lines, so this call must come before them.
            GraphLines.ForEach(x => x.HighlightPoint(mouseRelativeX));

            // The first, white entry shows the X of the first line's highlighted point scaled into
            // rangeX, e.g. X 0.25 with Left 10 and Width 40 gives 20; each line then adds its Y,
            // flipped as 1 − Y before scaling, so Y 0.2 with Left 0 and Width 100 gives 80.
            GraphPointDetails = new GraphPointsDetailsViewModel(new GraphPointDetailViewModel
            {
                Brush = "White",
                GraphName = UnitsX,
                Value = WinGraphHelper.GetTitle(GraphLines.First().HighlightedPoint.Value.X * rangeX.Width + rangeX.Left, null, 2)
            }.ToIEnumerableWithSingleItem().
                Union(GraphLines.Select(a => new GraphPointDetailViewModel
                {
                    Brush = a.Brush,
                    GraphName = a.GraphName,
                    Value = WinGraphHelper.GetTitle((1d - a.HighlightedPoint.Value.Y) * rangeY.Width + rangeY.Left, UnitsY, 2)
                })));
        }

        public void OnMouseLeave()
        {
            if (IsEmpty)
            {
                return;
            }

            // Only the flag and the line highlights are reset; GraphPointDetails and
            // HighlightedPointsX keep their last values.
            IsPointsHighlighted = false;
            GraphLines.ForEach(x => x.UnhighlightPoint());
        }
    }
}
