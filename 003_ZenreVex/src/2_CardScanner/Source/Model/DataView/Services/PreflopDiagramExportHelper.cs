/*
 * Turns preflop diagram cells into solver range text. Both diagram overloads build hand-count
 * infos from the cells, choose a CardrunnersEV or standard exporter by format, and pass them with
 * a weighter to the core overload, which weights the cells and then exports them. The color path
 * weights by the configured raise or call color ranges; the per-cell path uses a precise weighter.
 * ExportNumbers writes raw counts instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView.Services
{
    public class PreflopDiagramExportHelper
    {
        public static StringBuilder ExportOneColorOneWeight(PreflopRangeHandsCountInfo range, 
            IPreflopRangeWeighter weighter, ISolverExporter exporter)
        {
            if (range == null)
                throw new ArgumentNullException("range");

            if (exporter == null)
                throw new ArgumentNullException("exporter");

            // Weighting runs first, so the exporter sees only the weighted cells.
            return exporter.Export(weighter.WeightPreflopCells(range));
        }

        public static StringBuilder ExportOneColorOneWeight(List<PreflopDiagramCellRenderData> cells,
            bool isRaise, ExportPreflopRangeFormats format)
        {
            var colorRanges = (isRaise ? ConfigPreflopDiagram.I.RaiseColorRanges : ConfigPreflopDiagram.I.CallColorRanges)
                .ToList(x => x.Range);
            // Ranges are ordered by right bound, highest first.
            colorRanges.SortBy(x => -x.Right);
            if (format == ExportPreflopRangeFormats.CardrunnersEV)
                colorRanges = GetReducedRanges(5, colorRanges);

            ISolverExporter exporter = format == ExportPreflopRangeFormats.CardrunnersEV
                ? (ISolverExporter)new CrevSolverExporter()
                : new StandartSolverExporter();

            return ExportOneColorOneWeight(
                new PreflopRangeHandsCountInfo(
                    cells.Select(x => new PreflopCellHandsCountInfo(x.BaseFilterHandsCount, x.CellNmb)).Where(x => x.HasHands).ToList()),
                new PreflopRangeWeighter(colorRanges),
                exporter);
        }

        public static StringBuilder ExportOneCellOneWeight(List<PreflopDiagramCellRenderData> cells,
            ExportPreflopRangeFormats format)
        {
            var exporter = format == ExportPreflopRangeFormats.CardrunnersEV
                ? (ISolverExporter) new CrevSolverExporter()
                : new StandartSolverExporter();

            return ExportOneColorOneWeight(
                new PreflopRangeHandsCountInfo(
                    cells.Where(x => x.BaseFilterHandsCount > 0)
                        .Select(x => new PreflopCellHandsCountInfo(x.BaseFilterHandsCount, x.CellNmb)).ToList()),
                new PreflopRangePreciseWeighter(), exporter);
        }

        public static StringBuilder ExportNumbers(List<PreflopDiagramCellRenderData> cells)
        {
            var sb = new StringBuilder();
            // Holds one slot per cell number from 0 to 168. Cells missing from the list stay 0,
            // and a repeated cell number keeps the last count.
            var numbers = new int[169];
            foreach (var cell in cells)
            {
                numbers[cell.CellNmb] = cell.BaseFilterHandsCount;
            }
            for (var i = 0; i < 169; i++)
            {
                sb.Append(numbers[i]);
                // The separator goes only between values, so there is no trailing space.
                if (i != 168)
                    sb.Append(" ");
            }
            return sb;
        }

        private static List<Range> GetReducedRanges(int maxCount, List<Range> ranges)
        {
            // Sorts a copy, so the caller's list keeps its order.
            ranges = ranges.ToList();
            ranges.SortBy(x => -x.Right);

            if (ranges.Count <= maxCount)
                return ranges;

            var newRanges = ranges.GetRange(0, maxCount - 1);
            // The remaining ranges collapse into one, from their lowest Left up to their highest
            // Right. With seven ranges and maxCount 5, ranges 1 to 4 stay and ranges 5 to 7 merge.
            newRanges.Add(new Range(ranges.Skip(maxCount - 1).Min(x => x.Left), ranges[maxCount - 1].Right));

            return newRanges;
        }
    }    
}
