/*
 * View-model side of the win graph's hover readout. The view reports the mouse position as a
 * fraction of the plot width. OnMouseMove asks GraphLines to highlight the nearest point at that
 * fraction, then rebuilds GraphPointDetails. That list has five rows, the X value and four won
 * amounts, each mapped from normalized coordinates back to data values through _xRange and
 * _yRange. OnMouseLeave drops the highlight, and both handlers do nothing while IsEmpty is true.
 */
using System.Collections.Generic;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Properties;

namespace ZenreVex.DataView
{
    using Poker = ZenreVex.Properties.Poker;

    public partial class WinGraphViewModel : ObservableObject
    {
        /// <summary>
        /// These ranges map normalized 0..1 coordinates back to data values as Left + fraction ×
        /// Width.
        /// </summary>
        private readonly Range _xRange;
        private readonly Range _yRange;
        private string _unitsX;
        private string _unitsY;
        private List<GraphLineMarker> _markers;
        private bool _isEmpty;
        private List<GraphGridLineData> _verticalGridLines;
        private List<GraphGridLineData> _horizontalGridLines;
        private WinGraphLinesViewModel _graphLines;
        private bool _isPointHighlighted;
        private GraphPointsDetailsViewModel _graphPointDetails;
        private double _highlightedPointsX;

        /// <summary>
        /// UnitsX, UnitsY and Markers do not raise PropertyChanged, so bindings do not see later
        /// assignments to them.
        /// </summary>
        public string UnitsX
        {
            get => _unitsX;
            set => _unitsX = value;
        }

        public string UnitsY
        {
            get => _unitsY;
            set => _unitsY = value;
        }

        public List<GraphLineMarker> Markers
        {
            get => _markers;
            set => _markers = value;
        }

        public bool IsEmpty
        {
            get => _isEmpty;
            set
            {
                _isEmpty = value;
                RaisePropertyChanged(nameof(IsEmpty));
            }
        }

        public List<GraphGridLineData> VerticalGridLines
        {
            get => _verticalGridLines;
            set
            {
                _verticalGridLines = value;
                RaisePropertyChanged(nameof(VerticalGridLines));
            }
        }

        public List<GraphGridLineData> HorizontalGridLines
        {
            get => _horizontalGridLines;
            set
            {
                _horizontalGridLines = value;
                RaisePropertyChanged(nameof(HorizontalGridLines));
            }
        }

        public WinGraphLinesViewModel GraphLines
        {
            get => _graphLines;
            set
            {
                _graphLines = value;
                RaisePropertyChanged(nameof(GraphLines));
            }
        }

        public bool IsPointsHighlighted
        {
            get => _isPointHighlighted;
            set
            {
                _isPointHighlighted = value;
                RaisePropertyChanged(nameof(IsPointsHighlighted));
            }
        }

        public GraphPointsDetailsViewModel GraphPointDetails
        {
            get => _graphPointDetails;
            set
            {
                _graphPointDetails = value;
                RaisePropertyChanged(nameof(GraphPointDetails));
            }
        }

        public double HighlightedPointsX
        {
            get => _highlightedPointsX;
            set
            {
                _highlightedPointsX = value;
                RaisePropertyChanged(nameof(HighlightedPointsX));
            }
        }

        /// <summary>
        /// mouseRelativeX is the fraction from the view, not pixels. It is stored as
        /// HighlightedPointsX and also used to choose the highlighted point.
        /// </summary>
        public void OnMouseMove(double mouseRelativeX)
        {
            // Returning here keeps GraphLines from being touched when the graph has no data.
            if (IsEmpty)
                return;

            IsPointsHighlighted = true;
            HighlightedPointsX = mouseRelativeX;

            // This must run before the details are built, because every row below reads
            // GraphLines.HighlightedPoint.Value and so treats it as non-null.
            GraphLines.HighlightPoint(mouseRelativeX);
            // A new details object is made on every mouse move, so the view rebinds to the fresh
            // list rather than updating rows in place.
            GraphPointDetails = new GraphPointsDetailsViewModel(new List<GraphPointDetailViewModel>
            {
                new GraphPointDetailViewModel
                {
                    Brush = "White",
                    GraphName = UnitsX,
                    Value = WinGraphHelper.GetTitle((GraphLines.HighlightedPoint.Value.X * _xRange.Width) + _xRange.Left, null, 2)
                },
                new GraphPointDetailViewModel
                {
                    Brush = "#11bb73",
                    GraphName = Poker.NetWon,
                    Value = WinGraphHelper.GetTitle(((1 - GraphLines.HighlightedPoint.Value.AmountWon) * _yRange.Width) + _yRange.Left, _unitsY, 2)
                },
                new GraphPointDetailViewModel
                {
                    Brush = "#fdff51",
                    GraphName = Poker.AllinEV,
                    Value = WinGraphHelper.GetTitle(((1 - GraphLines.HighlightedPoint.Value.AllinEv) * _yRange.Width) + _yRange.Left, _unitsY, 2)
                },
                new GraphPointDetailViewModel
                {
                    Brush = "#3c9ff4",
                    GraphName = Poker.WonAtSD,
                    Value = WinGraphHelper.GetTitle(((1 - GraphLines.HighlightedPoint.Value.AmountWonAtSd) * _yRange.Width) + _yRange.Left, _unitsY, 2)
                },
                new GraphPointDetailViewModel
                {
                    Brush = "#e53e74",
                    GraphName = Poker.WonWithoutSD,
                    Value = WinGraphHelper.GetTitle(((1 - GraphLines.HighlightedPoint.Value.AmountWonWithoutSd) * _yRange.Width) + _yRange.Left, _unitsY, 2)
                }
            });
        }

        /// <summary>
        /// GraphPointDetails is left as it was. Only the flag and the line highlight are cleared.
        /// </summary>
        public void OnMouseLeave()
        {
            if (IsEmpty)
                return;

            IsPointsHighlighted = false;

            GraphLines.UnhighlightPoint();
        }
    }
}
