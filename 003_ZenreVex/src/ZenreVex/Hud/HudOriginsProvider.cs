/*
 * Spaces seats evenly clockwise from the top around an ellipse, returning origins as fractions of
 * the table; seat 0 is fixed.
 */
using System;
using System.Windows;

namespace ZenreVex.Hud
{
    public class HudOriginsProvider
    {
        public static Point GetOrigin(int seatNmb, int tableSize)
        {
            var res = new Point();

            if (seatNmb == 0)
            {
                return new Point(0.607940446650124, 0.051457975986277875);
            }
            
            const double a = 1;
            const double b = 0.68;
            var c = Math.Sqrt(1 - Math.Pow(b / a, 2));
            var alpha = 90 - GetAlpha(seatNmb, tableSize);

            var cosAlpha = Math.Cos(6.28 * alpha / 360);
            var sinAlpha = Math.Sin(6.28 * alpha / 360);
            // Ellipse radius at this angle; seat 1 has alpha 90, so r = b and the point is X ≈
            // 0.45, Y = 0.
            var r = b / Math.Sqrt(1 - Math.Pow(c, 2) * Math.Pow(cosAlpha, 2));
            res.X = ((r * cosAlpha + a) / 2) * 0.9;
            res.Y = (1 - (r * sinAlpha + b) / 2 * a / b) * 0.8;
            return res;
        }

        private static double GetAlpha(int seatNmb, int tableSize)
        {
            // Integer division: tableSize 7 gives 51-degree steps; zero throws.
            return (360 / tableSize) * (seatNmb - 1);
        }
    }
}
