/*
 * Picks the background brush for a cell of the preflop grid from where the cell lies relative to
 * the diagonal; the view serves both on-screen display and the cached bitmap brushes.
 */
using System.Windows.Controls;
using System.Windows.Media;
using Common;
using ZenreVex.Config;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Фон цветных карт. Служит как кдля визуального предоставления, так и для формирования кэша
    /// </summary>
    public partial class PreflopDiagramBackgroundView : Grid
    {
        /// <summary>
        /// Each brush is created from ConfigPreflopDiagram.I on first use and then kept, so later
        /// config changes don't reach an existing view.
        /// </summary>
        private Brush _suitBrush;
        private Brush _offsuitBrush;
        private Brush _pairBrush;

        private Brush SuitBrush
        {
            get { return _suitBrush ?? (_suitBrush = ConfigPreflopDiagram.I.SuitBackground.ToBrush()); }
        }

        private Brush OffsuitBrush
        {
            get { return _offsuitBrush ?? (_offsuitBrush = ConfigPreflopDiagram.I.OffsuitBackground.ToBrush()); }
        }

        private Brush PairBrush
        {
            get { return _pairBrush ?? (_pairBrush = ConfigPreflopDiagram.I.SuitBackground.ToBrush()); }
        }

        private Brush GetBackground(int row, int column)
        {
            // Row 3, column 1 gives SuitBrush; row 1, column 3 gives OffsuitBrush.
            if (row > column)
                return SuitBrush;

            if (row == column)
                return PairBrush;

            return OffsuitBrush;
        }
    }
}
