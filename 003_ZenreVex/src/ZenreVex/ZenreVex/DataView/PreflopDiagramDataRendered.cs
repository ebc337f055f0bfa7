/*
 * Draws a 13 by 13 preflop grid onto a WPF element and maps mouse points back to the hands under
 * them. OnRender walks the cell list and paints each cell in one of two ways: as a full square in
 * the raise or call colour, or, for split cells, as a lower-left raise triangle plus an
 * upper-right call shape. Count text is placed at a local offset that Shift moves into the cell's
 * square. The split shapes come from a static cache of frozen geometries keyed by the size's edge
 * and the cell's grid slot, so every element of the same size shares them. GetHitedDrawnElement
 * repeats the same layout arithmetic to decide which hand list a point falls on.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace ZenreVex.DataView {
    public class PreflopDiagramDataRendered: FrameworkElement, IDrawnElementsHitTester {

        private double cellEdge;

        public double CellEdge {
            get { return cellEdge; }
            set { cellEdge = value; }
        }

        /// <summary>
        /// Read on every render pass and every hit test, so a null list makes both throw.
        /// </summary>
        public List<PreflopDiagramCellRenderData> Cells;
        private readonly BrushCache brushCache;
        private Typeface standardTypeface;

        public PreflopDiagramDataRendered(List<PreflopDiagramCellRenderData> cells, double cellEdge, BrushCache brushCache, PreflopDiagramSize size) {
            CellEdge = cellEdge;
            this.Cells = cells;
            this.brushCache = brushCache;
            this.standardTypeface = new Typeface(FontProvider.Arial, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

            // SetAdorners runs from the Loaded event rather than the constructor, so it sees the
            // element once it is in the visual tree.
            Loaded += (s, e) => {
                PreflopDiagramHelper.SetAdorners(this, size);
            };
        }

        protected override void OnRender(DrawingContext dc) {
            foreach (var cell in Cells) {
                // only raise cell
                if(cell.IsRaiseOnlyCell) {
                    dc.DrawRectangle(brushCache.GetBrush(cell.RaiseColor), null, new Rect(cell.Column * CellEdge, cell.Row * CellEdge, CellEdge, CellEdge));
                    if (cell.RaiseHandsCountString != null) {
                        var formattedText = CreateString(cell.RaiseHandsCountString, cell.RaiseHandsCountBrush, cell.RaiseHandsCountFontSize);
                        // Centers the text horizontally and vertically within the lower half of
                        // the square: with CellEdge 40 and text 20 by 10, the offset is (10, 25)
                        // before Shift adds the cell origin.
                        dc.DrawText(formattedText, Shift(new Point((CellEdge - formattedText.Width) / 2, CellEdge / 2 + (CellEdge / 2 - formattedText.Height) / 2), cell));
                    }
                }
                // only call cell
                else if (cell.IsCallOnlyCell) {
                    dc.DrawRectangle(brushCache.GetBrush(cell.CallColor), null, new Rect(cell.Column * CellEdge, cell.Row * CellEdge, CellEdge, CellEdge));
                    if (cell.CallHandsCountString != null) {
                        var formattedText = CreateString(cell.CallHandsCountString, cell.CallHandsCountBrush, cell.CallHandsCountFontSize);
                        dc.DrawText(formattedText, Shift(new Point((CellEdge - formattedText.Width) / 2, CellEdge / 2 + (CellEdge / 2 - formattedText.Height) / 2), cell));
                    }
                }
                else if (cell.IsDoubleCell) {
                    // The raise part is the lower-left triangle below the top-left to bottom-right
                    // diagonal, fetched from the shared cache.
                    dc.DrawGeometry(brushCache.GetBrush(cell.RaiseColor), null, PreflopDiagramGeomertiesCache.GetRaiseTriangle(cell));
                    if (cell.RaiseHandsCountString != null) {
                        var formattedText = CreateString(cell.RaiseHandsCountString, cell.RaiseHandsCountBrush, cell.RaiseHandsCountFontSize);
                        // Centers the raise count in the lower-left quarter, inside the raise
                        // triangle; with CellEdge 40 and text 12 wide the x offset is 4.
                        dc.DrawText(formattedText, Shift(new Point((CellEdge/2 - formattedText.Width) / 2, CellEdge / 2 + (CellEdge / 2 - formattedText.Height) / 2), cell));
                    }
                    if(cell.CallHandsCountString != null) {
                        // With a call count, the call shape gains a rounded bump over the
                        // lower-right quarter, so the call count drawn next sits on call colour
                        // rather than over the raise triangle.
                        dc.DrawGeometry(brushCache.GetBrush(cell.CallColor), null, PreflopDiagramGeomertiesCache.GetCallTriangleWithEllipse(cell));
                        var formattedText = CreateString(cell.CallHandsCountString, cell.CallHandsCountBrush, cell.CallHandsCountFontSize);
                        dc.DrawText(formattedText, Shift(new Point(CellEdge / 2 + (CellEdge / 2 - formattedText.Width) / 2, CellEdge / 2 + (CellEdge / 2 - formattedText.Height) / 2), cell));
                    }
                    else {
                        // Without a call count the plain upper-right triangle is enough.
                        dc.DrawGeometry(brushCache.GetBrush(cell.CallColor), null, PreflopDiagramGeomertiesCache.GetCallTriangle(cell));
                    }
                }
            }
        }

        /// <summary>
        /// Builds left-to-right Arial text with invariant culture; brushName resolves through the
        /// same brush cache as the fills.
        /// </summary>
        private FormattedText CreateString(string str, string brushName, double fontSize) {
            var text = new FormattedText(
                             str,
                             System.Globalization.CultureInfo.InvariantCulture,
                             FlowDirection.LeftToRight,
                             standardTypeface,
                             fontSize,
                             brushCache.GetBrush(brushName));
            return text;
        }
      
        /// <summary>
        /// Turns a cell-local offset into element coordinates by adding the cell's top-left corner,
        /// Column and Row times CellEdge.
        /// </summary>
        private Point Shift(Point point, PreflopDiagramCellRenderData cell) {
            return new Point(cell.Column * CellEdge + point.X, cell.Row * CellEdge + point.Y);
        }

        public object GetHitedDrawnElement(Point point) {
            // Uses each cell's own CellEdge, not this element's, to find the first cell whose
            // square contains the point; points outside every square return null.
            var cell = Cells.FirstOrDefault(x => IsPointInCell(x.Column, x.Row, point, x.CellEdge));
            if (cell == null) {
                return null;
            }
            // A null filter returns every hand id of the cell as a new list, before the raise or
            // call split is considered.
            if (cell.IsRaiseFilter == null) {
                return cell.GetAllHandsIds().ToList();
            }
            if (cell.IsCallOnlyCell) {
                return cell.CallHands;
            }
            if (cell.IsRaiseOnlyCell) {
                return cell.RaiseHands;
            }
            // For split cells the point is moved into the cell's local frame: Column 2, Row 1,
            // edge 30 turns (80, 35) into (20, 5).
            var pos = point.Shift(-cell.Column * cell.CellEdge, -cell.Row*cell.CellEdge );
            // A fresh untranslated call-with-bump geometry is tested at the origin; (20, 5) lies
            // above the diagonal, so it counts as call, while points below the diagonal and
            // outside the bump fall to raise.
            bool isHitInCallArea = PreflopDiagramGeomertiesCache.CreateCallWithEllipseGeometry(cell.CellEdge, 0, 0).FillContains(pos);
            if (isHitInCallArea) {
                return cell.CallHands;
            }
            return cell.RaiseHands;
        }

        /// <summary>
        /// Rect.Contains includes the edges, so a point on a shared border matches whichever cell
        /// comes first in the list.
        /// </summary>
        private bool IsPointInCell(int column, int row, Point point, double cedge) {
            var r = new Rect(column * cedge, row * cedge, cedge, cedge);
            return r.Contains(point);
        }
    }


    /// <summary>
    /// Shares frozen per-cell geometries across all renderers; the three dictionaries are filled
    /// lazily and nothing here clears them.
    /// </summary>
    public class PreflopDiagramGeomertiesCache {
        public static Dictionary<int, Geometry[]> RaiseTriangles;
        public static Dictionary<int, Geometry[]> CallTriangles;
        public static Dictionary<int, Geometry[]> CallTringlesWithEllipse;

        static PreflopDiagramGeomertiesCache() {
            RaiseTriangles = new Dictionary<int, Geometry[]>();
            CallTriangles = new Dictionary<int, Geometry[]>();
            CallTringlesWithEllipse = new Dictionary<int, Geometry[]>();
        }

        public static Geometry GetRaiseTriangle(PreflopDiagramCellRenderData cell) {
            return GetTriangle(cell, RaiseTriangles, CreateRaiseTriangle);
        }
        public static Geometry GetCallTriangle(PreflopDiagramCellRenderData cell) {
            return GetTriangle(cell, CallTriangles, CreateCallTriangle);
        }

        public static Geometry GetCallTriangleWithEllipse(PreflopDiagramCellRenderData cell) {
            return GetTriangle(cell, CallTringlesWithEllipse, CreateCallWithEllipseGeometry);
        }

        private static Geometry GetTriangle(PreflopDiagramCellRenderData cell, Dictionary<int, Geometry[]> dic, Func<double, int, int, Geometry> createGeometryFunc) {
            // Slot in a row-major 13 by 13 table: row 2, column 5 gives 31; the 169-slot array
            // only fits rows and columns 0 to 12.
            var index = cell.Row * 13 + cell.Column;
            Geometry[] arr;
            // The outer key is the size's edge truncated to int, so sizes whose edges differ only
            // by a fraction share one array.
            if (!dic.TryGetValue((int)cell.Size.Edge, out arr)) {
                arr = new Geometry[169];
                dic.Add((int)cell.Size.Edge, arr);
            }
            var triangle = arr[index];
            if (triangle == null) {
                // Created on first request with the cell's CellEdge and already translated to its
                // grid position, then stored for later renders.
                triangle = createGeometryFunc(cell.CellEdge, cell.Column, cell.Row);
                arr[index] = triangle;
            }
            return triangle;
        }


        public static Geometry CreateRaiseTriangle(double cellEdge, int column, int row) {
            // Closed path (0,0) to (0,e) to (e,e): the triangle below the main diagonal, which the
            // raise side fills.
            LineSegment[] lss = { new LineSegment(new Point(0, cellEdge), true) , new LineSegment(new Point(cellEdge, cellEdge), true)};
            
            var t = new PathGeometry(new PathFigure[] { new PathFigure(new Point(0, 0), lss, true) });
            Translate(t, cellEdge, column, row);
            // Freezing makes the cached geometry read-only so the one instance can be reused by
            // every renderer.
            t.Freeze();
            return t;
        }

        public static Geometry CreateCallTriangle(double cellEdge, int column, int row) {
            // Closed path (0,0) to (e,0) to (e,e): the mirror triangle above the diagonal.
            LineSegment[] lss = { new LineSegment(new Point(cellEdge, 0), true) , new LineSegment(new Point(cellEdge, cellEdge), true)};
            var t = new PathGeometry(new PathFigure[] { new PathFigure(new Point(0, 0), lss, true) });
            Translate(t, cellEdge, column, row);
            t.Freeze();
            return t;
        }

        public static Geometry CreateCallWithEllipseGeometry(double cellEdge, int column, int row) {
            // A circle of radius e/3 centered at (e/2+e/3, e/2+e/3), clipped to the lower-right
            // quarter: for e 30 the center is (25, 25) and the clip square spans 15 to 30 on each
            // axis.
            var a = cellEdge/3;
            var center = new Point(cellEdge / 2 + a, cellEdge / 2+a);
            var ellipse = new EllipseGeometry(center, a, a);

            var rect = new RectangleGeometry(new Rect(cellEdge / 2, cellEdge / 2, cellEdge / 2, cellEdge / 2)) ;
            var callCenter = new CombinedGeometry(GeometryCombineMode.Intersect, ellipse, rect);
            // The inner triangle is built at the origin so only the union's transform places the
            // shape; translating both would apply the offset twice.
            var triangle  = CreateCallTriangle(cellEdge, 0, 0);
            var resultOfUnion = new CombinedGeometry(GeometryCombineMode.Union, callCenter, triangle);
            Translate(resultOfUnion, cellEdge, column, row);
            resultOfUnion.Freeze();
            return resultOfUnion;
        }
        public static Geometry Translate(Geometry geo, double cellEdge, int column, int row) {
            // Replaces any existing Transform with an offset of column and row cell edges; it
            // changes and returns the same instance, so it must run before Freeze.
            geo.Transform = new TranslateTransform(cellEdge * column, cellEdge * row);
            return geo;
        }
    }
}
