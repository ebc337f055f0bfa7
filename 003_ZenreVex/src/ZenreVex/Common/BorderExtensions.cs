/*
 * Fluent helpers that set a Border's brush, thickness or padding and return the same border so
 * calls can chain.
 */
using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.Common
{
    public static class BorderExtensions
    {
        public static Border WithBorderOptions(this Border border, BorderOptions borderOptions)
        {
            // The brush is converted through ToBrush, and the thickness is copied as given.
            border.BorderBrush     = borderOptions.Brush.ToBrush();
            border.BorderThickness = borderOptions.BorderThickness;
            return border;
        }

        /// <summary>
        /// One value pads all four sides equally. The generic return keeps the caller's Border
        /// subtype for further chaining.
        /// </summary>
        public static T WithPadding<T>(this T border, double padding) where T : Border
        {
            border.Padding = new Thickness(padding);
            return border;
        }

        public static T WithPadding<T>(this T border, double left, double top, double right, double bottom) where T : Border
        {
            border.Padding = new Thickness(left, top, right, bottom);
            return border;
        }
    }
}
