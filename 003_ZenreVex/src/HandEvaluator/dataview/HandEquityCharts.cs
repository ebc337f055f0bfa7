/*
 * Draws WPF adorners over a 13x13 preflop hand grid and converts between grid cell numbers and
 * hand abbreviations such as "AKs". A cell number is row * 13 + column, and rank index 0 is the
 * ace and 12 is the deuce. Cells above the diagonal (row < column) are suited hands, cells below
 * are offsuit hands, and the diagonal holds pairs. SetAdorners clears any earlier label and line
 * adorners, then adds them again based on the size flags.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class PreflopDiagramCardsMarkers : Adorner
    {
        private Brush m_labelBrush = Brushes.Black;
        protected override void OnRender(DrawingContext drawingContext)
        {
            // The adorned element's rendered size sets the cell size, so the labels follow the
            // grid when it resizes.
            Rect renderRect = new Rect(AdornedElement.RenderSize);

            var cellWidth = renderRect.Width / 13;
            var abbrs = "AKQJT98765432";

            for (var i = 0; i < 13; i++)
            {
                var ft = GetFormattedText(abbrs.Substring(i, 1));
                if (i == 0)
                {
                    continue;
                }

                //left side
                var p = new Point((cellWidth / 4) - cellWidth, (renderRect.Height / 13) * i);

                //top
                drawingContext.DrawText(ft, new Point((cellWidth * i) + (cellWidth / 4), -ft.Height - 1));
                drawingContext.DrawText(ft, p);
            }
        }

        private FormattedText GetFormattedText(string text)
        {
            return new FormattedText(
                text,
                System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                FlowDirection.LeftToRight,
                ZenreVex.Common.FontProvider.ArialTypeface,
                10,
                m_labelBrush);
        }
    }

    public static class PreflopDiagramHelper
    {
        public static void SetAdorners(FrameworkElement diagramControl, PreflopDiagramSize size)
        {
            AdornerLayer adorners = AdornerLayer.GetAdornerLayer(diagramControl);
            // GetAdornerLayer returns null when no adorner layer exists above the element, for
            // example before it is in a visual tree. In that case nothing is drawn.
            if (adorners == null)
            {
                return;
            }

            //remove existing adorner
            diagramControl.RemoveAdornersByType(typeof(PreflopDiagramCardsMarkers));
            diagramControl.RemoveAdornersByType(typeof(PreflopDiagramT5Lines));

            if (size.ShowGridLines)
            {
                adorners.Add(new PreflopDiagramT5Lines(diagramControl));
            }

            if (size.ShowCardMarkers)
            {
                adorners.Add(new PreflopDiagramCardsMarkers(diagramControl));
            }
        }

        public static List<char> Suits = new List<char> { 's', 'c', 'h', 'd' };

        /// <summary>
        /// The first argument passed on is cellNmb / 13, which GetRow also uses as the row. For
        /// example, 13 gives (1, 0), which maps to "AKo".
        /// </summary>
        public static string ToPreflopCellAbbr(this int cellNmb)
        {
            int col = cellNmb / 13;
            int row = cellNmb % 13;

            return ToPreflopCellAbbr(col, row);
        }

        /// <summary>
        /// Ranks are looked up as 12 - index in a deuce-to-ace string, so index 0 is 'A'. For
        /// example, (0, 1) gives row &lt; col, so card1 = 'A', card2 = 'K' and the result is "AKs".
        /// </summary>
        public static string ToPreflopCellAbbr(int row, int col)
        {
            string card1, card2, suitLetter = "";
            var cardOrder = "23456789TJQKA";

            if (row == col)
            {
                card1 = cardOrder[12 - row].ToString(System.Globalization.CultureInfo.InvariantCulture);
                card2 = card1;
                suitLetter = string.Empty;
            }
            else if (row < col)
            {
                card2 = cardOrder[12 - col].ToString(System.Globalization.CultureInfo.InvariantCulture);
                card1 = cardOrder[12 - row].ToString(System.Globalization.CultureInfo.InvariantCulture);
                suitLetter = "s";
            }
            else
            {
                card1 = cardOrder[12 - col].ToString(System.Globalization.CultureInfo.InvariantCulture);
                card2 = cardOrder[12 - row].ToString(System.Globalization.CultureInfo.InvariantCulture);
                suitLetter = "o";
            }

            return card1 + card2 + suitLetter;
        }

        public static int GetCellNmb(string cards)
        {
            return new Poker.PocketCards(cards).GetPreflopCellNmb();
        }

        /// <summary>
        /// The higher rank must come first. "AKs" gives c1 = 0 and c2 = 1, so the cell is 1, above
        /// the diagonal. "AKo" swaps them to row 1, column 0, which is cell 13.
        /// </summary>
        public static int GetCellNmbFromAJs(string cards)
        {
            string cards_order = "AKQJT98765432";
            bool suited = cards.EndsWith("s");
            int c1, c2;
            c1 = cards_order.IndexOf(cards[0]);
            c2 = cards_order.IndexOf(cards[1]);
            if (suited)
            {
                return GetCellNmb(c1, c2);
            }

            return GetCellNmb(c2, c1);
        }

        public static int GetCellNmb(int row, int column)
        {
            return (row * 13) + column;
        }

        /// <summary>
        /// The weights are the number of card combinations per hand class: 6 for a pair, 12 for an
        /// offsuit hand and 4 for a suited hand.
        /// </summary>
        public static int GetCellWeight(int cellNmb)
        {
            var row = cellNmb / 13;
            var col = cellNmb % 13;

            //pair
            if (row == col)
            {
                return 6;
            }
            //offsuited
            if (row > col)
            {
                return 12;
            }
            //suited
            if (row < col)
            {
                return 4;
            }

            throw new ArgumentException(cellNmb.ToString());
        }

        public static int GetColumn(int cellNmb)
        {
            return cellNmb % 13;
        }
        public static int GetRow(int cellNmb)
        {
            return cellNmb / 13;
        }
    }

    public partial class PreflopDiagramT5Lines : Adorner
    {
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Splits the grid into 5-5-3 blocks with thin black lines after the fifth and tenth
            // rows and columns.
            Rect renderRect = new Rect(AdornedElement.RenderSize);

            var busterWidth = renderRect.Width / 13;

            var boostLineH = renderRect.Height / 13;
            var lineCell5Vert = new Pen(Brushes.Black, 0.5);

            drawingContext.DrawLine(
                lineCell5Vert,
                new Point(0, 5 * boostLineH),
                new Point(renderRect.Width, 5 * boostLineH));
            drawingContext.DrawLine(
                lineCell5Vert,
                new Point(0, 10 * boostLineH),
                new Point(renderRect.Width, 10 * boostLineH));
            drawingContext.DrawLine(
                lineCell5Vert,
                new Point(5 * busterWidth, 0),
                new Point(5 * busterWidth, renderRect.Height));
            drawingContext.DrawLine(
                lineCell5Vert,
                new Point(10 * busterWidth, 0),
                new Point(10 * busterWidth, renderRect.Height));
        }
    }
}
