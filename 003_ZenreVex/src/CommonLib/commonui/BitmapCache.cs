using System;
using System.Collections.Concurrent;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common
{
    /// <summary>
    /// Frozen images by their file path, read once and shared by the views that draw them.
    /// </summary>
    public class BitmapCache
    {
        private readonly ConcurrentDictionary<string, ImageSource> bitmaps = new ConcurrentDictionary<string, ImageSource>();

        public ImageSource GetBitmap(string path)
        {
            return bitmaps.GetOrAdd(path, Load);
        }

        private static ImageSource Load(string path)
        {
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = new Uri(Path.GetFullPath(path), UriKind.Absolute);
            bitmap.EndInit();
            bitmap.Freeze();
            return bitmap;
        }
    }
}
