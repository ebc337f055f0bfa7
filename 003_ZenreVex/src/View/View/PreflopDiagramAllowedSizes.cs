using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Разрешённые размеры PreflopDiagram
    /// </summary>
    public static class PreflopDiagramAllowedSizes
    {
        /// <summary>
        /// Список доступных размеров
        /// </summary>
        public static List<PreflopDiagramSize> Sizes = new List<PreflopDiagramSize>
        {
            new PreflopDiagramSize { Id = 1, Edge = 26, ShowCardMarkers = false, ShowGridLines = true, MarginBetwwenCells = false },
            new PreflopDiagramSize { Id = 2, Edge = 52, ShowCardMarkers = false, ShowGridLines = true, MarginBetwwenCells = false },
            new PreflopDiagramSize { Id = 8, Edge = 78, ShowCardMarkers = false, ShowGridLines = true, MarginBetwwenCells = false, CornerRadius = 4 },
            new PreflopDiagramSize { Id = 3, Edge = 104, ShowCardMarkers = true,  ShowGridLines = true },
            new PreflopDiagramSize { Id = 4, Edge = 156, ShowCardMarkers = true,  ShowGridLines = false },
            new PreflopDiagramSize { Id = 5, Edge = 208, ShowCardMarkers = false, ShowGridLines = false, ShowCellAbbreviations = true, CellAbbrFontSize = 9 },
            new PreflopDiagramSize { Id = 6, Edge = 312, ShowCardMarkers = false, ShowGridLines = false, ShowCellAbbreviations = true, CellAbbrFontSize = 14, CornerRadius = 3 },
            new PreflopDiagramSize { Id = 7, Edge = 390, ShowCardMarkers = false, ShowGridLines = false, ShowCellAbbreviations = true, CellAbbrFontSize = 14, AbbreviationFontWeight = FontWeights.SemiBold, ShowHandsCounts = true, CornerRadius = 4 },
            new PreflopDiagramSize { Id = 9, Edge = 468, ShowCardMarkers = false, ShowGridLines = false, ShowCellAbbreviations = true, CellAbbrFontSize = 19, AbbreviationFontWeight = FontWeights.SemiBold, HandsCountFontSizeReduced = 12, ShowHandsCounts = true, CornerRadius = 5 }
        };

        static PreflopDiagramAllowedSizes()
        {
            Sizes.SortBy(x => x.Edge);
        }

        /// <summary>
        /// Получить размер по Id
        /// </summary>
        /// <param name="id">Id размера</param>
        /// <returns>Размер PreflopDiagram</returns>
        public static PreflopDiagramSize GetPreflopDiagramSize(int id)
        {
            return Sizes.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Получить максимальный размер по длине стороны блоков
        /// </summary>
        /// <returns></returns>
        public static PreflopDiagramSize GetMaxSize()
        {
            return Sizes.WithMaxValue(x => x.Edge);
        }

        /// <summary>
        /// Получить минимальный размер по длине стороны блоков
        /// </summary>
        /// <returns></returns>
        public static PreflopDiagramSize GetMinSize()
        {
            return Sizes[0];
        }

        /// <summary>
        /// Получить следующий размер (вернёт на один размер больше текущего). Текущий размер определяется по его длине блоков
        /// </summary>
        /// <param name="edge">Длина сторон блока - определитель текущего размера</param>
        /// <returns>Размер PreflopDiagram</returns>
        public static PreflopDiagramSize GetNextSizeByEdge(double edge)
        {
            var currentSizeIndex = Sizes.FindIndex(x => x.Edge.IsAlmostEqual(edge));
            var nextSizeIndex = currentSizeIndex + 1;

            if (nextSizeIndex >= Sizes.Count)
                return null;

            return Sizes[nextSizeIndex];
        }

        /// <summary>
        /// Получить предыдущий размер (вернёт на один размер меньше текущего). Текущий размер определяется по его длине блоков
        /// </summary>
        /// <param name="edge">Длина сторон блока - определитель текущего размера</param>
        /// <returns>Размер PreflopDiagram</returns>
        public static PreflopDiagramSize GetPreviosSizeByEdge(double edge)
        {
            var currentSizeIndex = Sizes.FindIndex(x => x.Edge.IsAlmostEqual(edge));
            var nextSizeIndex = currentSizeIndex - 1;

            if (nextSizeIndex < 0)
                return null;

            return Sizes[nextSizeIndex];
        }

        /// <summary>
        /// Получить ближайший размер по длине стороны блоков
        /// </summary>
        /// <param name="edge">Длина сторон блока - определитель текущего размера</param>
        /// <returns></returns>
        public static PreflopDiagramSize GetNearestSize(double edge)
        {
            return Sizes.WithMinValue(x => Math.Abs(edge - x.Edge));
        }
    }
}
