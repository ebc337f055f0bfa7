/*
 * Display settings for one preflop diagram size, ordered by Edge.
 */
using System;

namespace ConvertFrom2_0Lib.Old
{
    public class PreflopDiagramSize : IComparable<PreflopDiagramSize>
    {
        public int Id;
        public double Edge;
        public bool MarginBetwwenCells;
        public bool ShowGridLines;
        public bool ShowCardMarkers;
        public bool ShowCellAbbreviations;
        public double CellAbbrFontSize;
        public bool IsAbbreviationsBold;


        /// <summary>
        /// Orders by Edge only, so Edge 20 sorts before 30 and two sizes with equal Edge compare as
        /// 0 whatever their Id.
        /// </summary>
        public int CompareTo(PreflopDiagramSize other)
        {
            return this.Edge.CompareTo(other.Edge);
        }
    }
}
