using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Common.Colors
{
    /// <summary>
    /// Colour picking surface: hue runs left to right, lightness from white (top) through the pure hue to black (bottom).
    /// Clicking or dragging picks SelectedColor; releasing the button raises SelectingColorCompleted.
    /// </summary>
    public class ColorCanvas : FrameworkElement
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(Color), typeof(ColorCanvas),
            new FrameworkPropertyMetadata(System.Windows.Media.Colors.Gray, FrameworkPropertyMetadataOptions.AffectsRender));

        private static readonly Brush HueBrush = CreateHueBrush();
        private static readonly Brush LightnessBrush = CreateLightnessBrush();

        private Point? pickedPoint;

        public ColorCanvas()
        {
            Width = 256;
            Height = 160;
            Cursor = Cursors.Cross;
        }

        public event Action SelectingColorCompleted;

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        protected override void OnRender(DrawingContext dc)
        {
            var area = new Rect(0, 0, ActualWidth, ActualHeight);
            dc.DrawRectangle(HueBrush, null, area);
            dc.DrawRectangle(LightnessBrush, null, area);
            if (pickedPoint.HasValue)
                dc.DrawEllipse(null, new Pen(Brushes.White, 1.5), pickedPoint.Value, 4, 4);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            CaptureMouse();
            Pick(e.GetPosition(this));
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsMouseCaptured)
                Pick(e.GetPosition(this));
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!IsMouseCaptured)
                return;
            ReleaseMouseCapture();
            SelectingColorCompleted?.Invoke();
            e.Handled = true;
        }

        private void Pick(Point point)
        {
            double x = Math.Max(0, Math.Min(ActualWidth, point.X));
            double y = Math.Max(0, Math.Min(ActualHeight, point.Y));
            pickedPoint = new Point(x, y);
            double hue = ActualWidth > 0 ? x / ActualWidth * 360 : 0;
            double lightness = ActualHeight > 0 ? 1 - y / ActualHeight : 0.5;
            SelectedColor = FromHsl(hue, lightness);
        }

        /// <summary>
        /// Colour of full saturation with the given hue (degrees) and lightness (0..1).
        /// </summary>
        private static Color FromHsl(double hue, double lightness)
        {
            double chroma = (1 - Math.Abs(2 * lightness - 1));
            double h = (hue % 360) / 60;
            double second = chroma * (1 - Math.Abs(h % 2 - 1));
            double r = 0, g = 0, b = 0;
            if (h < 1) { r = chroma; g = second; }
            else if (h < 2) { r = second; g = chroma; }
            else if (h < 3) { g = chroma; b = second; }
            else if (h < 4) { g = second; b = chroma; }
            else if (h < 5) { r = second; b = chroma; }
            else { r = chroma; b = second; }
            double m = lightness - chroma / 2;
            return Color.FromRgb(ToByte(r + m), ToByte(g + m), ToByte(b + m));
        }

        private static byte ToByte(double value)
        {
            return (byte)Math.Round(Math.Max(0, Math.Min(1, value)) * 255);
        }

        private static Brush CreateHueBrush()
        {
            var brush = new LinearGradientBrush { StartPoint = new Point(0, 0), EndPoint = new Point(1, 0) };
            Color[] hues = { System.Windows.Media.Colors.Red, System.Windows.Media.Colors.Yellow, System.Windows.Media.Colors.Lime,
                             System.Windows.Media.Colors.Cyan, System.Windows.Media.Colors.Blue, System.Windows.Media.Colors.Magenta,
                             System.Windows.Media.Colors.Red };
            for (int i = 0; i < hues.Length; i++)
                brush.GradientStops.Add(new GradientStop(hues[i], i / (double)(hues.Length - 1)));
            brush.Freeze();
            return brush;
        }

        private static Brush CreateLightnessBrush()
        {
            var brush = new LinearGradientBrush { StartPoint = new Point(0, 0), EndPoint = new Point(0, 1) };
            brush.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.White, 0));
            brush.GradientStops.Add(new GradientStop(Color.FromArgb(0, 255, 255, 255), 0.5));
            brush.GradientStops.Add(new GradientStop(Color.FromArgb(0, 0, 0, 0), 0.5));
            brush.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.Black, 1));
            brush.Freeze();
            return brush;
        }
    }
}
