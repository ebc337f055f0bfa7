using System.Collections.Generic;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
    using Poker = ZenreVex.Properties.Poker;

    public partial class WinGraphViewModel
    {
        /// <param name="points">the graph's points, relative (0..1) to the graph's area</param>
        /// <param name="xRange">the hands the X axis spans</param>
        /// <param name="yRange">the amounts the Y axis spans, in <paramref name="unitsY"/></param>
        public WinGraphViewModel(List<WinGraphPoint> points, List<GraphGridLineData> verticalGridLines, List<GraphGridLineData> horizontalGridLines,
            string unitsX, string unitsY, Range xRange, Range yRange, WinGraphOptions options)
        {
            _xRange = xRange;
            _yRange = yRange;
            _unitsX = unitsX;
            _unitsY = unitsY;
            _verticalGridLines = verticalGridLines;
            _horizontalGridLines = horizontalGridLines;
            _isEmpty = points == null || points.Count == 0;
            _graphLines = new WinGraphLinesViewModel(points ?? new List<WinGraphPoint>(),
                options.IsNetWonShown, options.IsAllinEvShown, options.IsWonAtSdShown, options.IsWonWithoutSdShown);

            _markers = new List<GraphLineMarker>();
            if (options.IsNetWonShown)
                _markers.Add(new GraphLineMarker { Brush = "#11bb73", Name = Poker.NetWon, IsActive = true });
            if (options.IsAllinEvShown)
                _markers.Add(new GraphLineMarker { Brush = "#fdff51", Name = Poker.AllinEV, IsActive = true });
            if (options.IsWonAtSdShown)
                _markers.Add(new GraphLineMarker { Brush = "#3c9ff4", Name = Poker.WonAtSD, IsActive = true });
            if (options.IsWonWithoutSdShown)
                _markers.Add(new GraphLineMarker { Brush = "#e53e74", Name = Poker.WonWithoutSD, IsActive = true });
        }
    }
}
