/*
 * Builds one cached bitmap brush per entry of PreflopDiagramAllowedSizes.Sizes, keyed by size Id,
 * once in the static constructor, so diagram cells can share one rendering instead of building
 * views for each cell. Every size gets a background brush, but only sizes with
 * ShowCellAbbreviations get a foreground text brush, so callers must handle a missing foreground.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Common;
using ZenreVex.Config;
using BitmapCache = System.Windows.Media.BitmapCache;

namespace ZenreVex.DataView
{
    public class PreflopDiagramBrushProvider
    {
        public static Dictionary<int, BitmapCacheBrush> Backgrounds;
        public static Dictionary<int, BitmapCacheBrush> Foregrounds;

        static PreflopDiagramBrushProvider()
        {
            Backgrounds = new Dictionary<int, BitmapCacheBrush>();
            Foregrounds = new Dictionary<int, BitmapCacheBrush>();

            foreach (var size in PreflopDiagramAllowedSizes.Sizes)
            {
                // The background view is given an explicit Edge by Edge size and pixel snapping;
                // the foreground view below gets neither.
                Backgrounds.Add(size.Id, new BitmapCacheBrush
                {
                    Target = new PreflopDiagramBackgroundView(size) { Width = size.Edge, Height = size.Edge, CacheMode = new BitmapCache { SnapsToDevicePixels = true } },
                    BitmapCache = new BitmapCache { SnapsToDevicePixels = true }
                });

                if (size.ShowCellAbbreviations)
                {
                    Foregrounds.Add(size.Id, new BitmapCacheBrush
                    {
                        Target = new PreflopDiagramForegroundView(size) { CacheMode = new BitmapCache { SnapsToDevicePixels = false } },
                        BitmapCache = new BitmapCache { SnapsToDevicePixels = false },
                    });
                }
            }
        }

        /// <summary>
        /// Возвращает bitmapcachebrush с фоном
        /// </summary>
        public static BitmapCacheBrush GetBackgroundBrush(int sizeId)
        {
            // Throws KeyNotFoundException for an Id that is not in Sizes.
            return Backgrounds[sizeId];
        }

        /// <summary>
        /// Возвращает bitmapcachebrush с текстом
        /// </summary>
        public static BitmapCacheBrush GetForegroundBrush(int sizeId)
        {
            // Null means this size draws no abbreviation text, for example Id 1 or 4.
            return Foregrounds.ContainsKey(sizeId) ? Foregrounds[sizeId] : null;
        }
    }
}
