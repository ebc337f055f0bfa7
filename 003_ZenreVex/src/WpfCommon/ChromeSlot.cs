/*
 * Records one tab's place during drag reordering: its bounds now and at the start, its indexes,
 * its element, and the margin that moves it from start to now.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    public class ChromeSlot
    {
        public Rect Bounds;

        public Rect InitialBounds;

        public int InitialIndex;

        public int CurrentIndex;
        public bool IsDragInitiatorSlot;

        public Point BoundsCenter
        {
            get
            {
                return new Point(this.Bounds.X + this.Bounds.Width / 2.0, this.Bounds.Y + this.Bounds.Height / 2.0);
            }
        }
        
        public FrameworkElement Item;

        public Thickness GetMarginFromInitialBounds(){

            // Bounds.X 130 against InitialBounds.X 100 gives Thickness(30,0,-30,0); the equal and
            // opposite edges shift the element without changing its size.
            return new Thickness(this.Bounds.X - this.InitialBounds.X, this.Bounds.Y - this.InitialBounds.Y, -(this.Bounds.X - this.InitialBounds.X), -(this.Bounds.Y - this.InitialBounds.Y));
        }
    }
}
