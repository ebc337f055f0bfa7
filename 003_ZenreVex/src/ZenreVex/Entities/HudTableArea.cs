/*
 * Derives, on every read and with no caching, an inset client rectangle, a centre-scaled copy and
 * their sizes from a rectangle, two gaps and two scale factors. Changing any field changes every
 * derived value.
 */
using System.Windows;

namespace ZenreVex.Entities
{
    public class HudTableArea
    {
        public double PrescaledGapX;
        public double PrescaledGapY;
        public Rect PrescaledArea;
        public double ScaleX;
        public double ScaleY;

        public double ScaledGapX
        {
            get { return PrescaledGapX * ScaleX; }
        }

        public double ScaledGapY
        {
            get { return PrescaledGapY * ScaleY; }
        }

        public Size PrescaledClientAreaSize
        {
            get { return new Size(PrescaledClientArea.Width, PrescaledClientArea.Height); }
        }

        public Size PrescaledtAreaSize
        {
            get { return new Size(PrescaledArea.Width, PrescaledArea.Height); }
        }

        /// <summary>
        /// Takes the gap off each side of the scaled area; for example, width 80 with scaled gap 4
        /// gives 72.
        /// </summary>
        public Size ScaledClientArea
        {
            get { return new Size(Area.Width - 2 * ScaledGapX, Area.Height - 2 * ScaledGapY); }
        }

        /// <summary>
        /// Insets the rectangle by one gap on every side. A gap over half the width gives a
        /// negative width, which the WPF Rect constructor rejects.
        /// </summary>
        public Rect PrescaledClientArea
        {
            get
            {
                return new Rect(
                    PrescaledArea.Left + PrescaledGapX,
                    PrescaledArea.Top + PrescaledGapY,
                    PrescaledArea.Width - 2 * PrescaledGapX,
                    PrescaledArea.Height - 2 * PrescaledGapY);
            }
        }

        /// <summary>
        /// Scales the rectangle about its centre: Left 0, Width 100 and ScaleX 0.8 move Left by
        /// 0.2*100/2 = 10 and give Width 80.
        /// </summary>
        public Rect Area
        {
            get
            {
                return new Rect(
                    PrescaledArea.Left + (1 - ScaleX) * PrescaledArea.Width / 2,
                    PrescaledArea.Top + (1 - ScaleY) * PrescaledArea.Height / 2,
                    PrescaledArea.Width * ScaleX,
                    PrescaledArea.Height * ScaleY);
            }
        }

        public override string ToString()
        {
            return $" PrescaledArea = {PrescaledArea};ScaledArea={Area};";
        }
    }
}
