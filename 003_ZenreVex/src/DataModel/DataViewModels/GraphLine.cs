/*
 * Draws a connected line through a list of points as a WPF element, with an optional dot on one
 * highlighted point. Before drawing, each point goes through the Scale extension with the current
 * render width and height. Setting Points or HighlightedPoint asks WPF to render the element
 * again. GraphLineData holds a point list together with a bounding rectangle.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Common;

namespace ZenreVex.DataView
{
	public class GraphLine : FrameworkElement
	{
		public static readonly DependencyProperty PointsProperty = 
			DependencyProperty.Register("Points", typeof(List<Point>), typeof(GraphLine), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		public static readonly DependencyProperty ForegroundProperty =
			DependencyProperty.Register("Foreground", typeof(Brush), typeof(GraphLine), new PropertyMetadata(null));

		public static readonly DependencyProperty ThicknessProperty =
			DependencyProperty.Register("Thickness", typeof(double), typeof(GraphLine), new PropertyMetadata(2.0));

		public static readonly DependencyProperty HighlightedPointProperty =
			DependencyProperty.Register("HighlightedPoint", typeof(Point?), typeof(GraphLine), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		public List<Point> Points { get { return (List<Point>)GetValue(PointsProperty); } set { SetValue(PointsProperty, value); } }
		public Brush Foreground { get { return (Brush)GetValue(ForegroundProperty); } set { SetValue(ForegroundProperty, value); } }
		public double Thickness { get { return (double)GetValue(ThicknessProperty); } set { SetValue(ThicknessProperty, value); } }
		public Point? HighlightedPoint { get { return (Point?)GetValue(HighlightedPointProperty); } set { SetValue(HighlightedPointProperty, value); } }

		#region Pen
		private Pen _pen;
		/// <summary>
		/// The pen is built on first read from the Foreground and Thickness values at that moment.
		/// It is then frozen and reused for every segment of every render.
		/// </summary>
		public Pen Pen
		{
			get {
				if (_pen == null)
				{
					_pen = new Pen(Foreground, Thickness);
					_pen.Freeze();
				}
				return _pen;
			}
		}
		#endregion

		public GraphLine()
		{
			
		}
		
		public GraphLine(List<Point> points, Brush graphBrush)
		{
			Points = points;
			Foreground = graphBrush;
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			// With no points nothing is drawn, not even the highlight dot.
			if (Points == null || !Points.Any()) return;

			var points = this.Points;

			var startPoint = points[0];
			// Each pass draws one segment between two neighbouring points, so three points give
			// two segments and a single point gives none.
			for (int i = 1; i < points.Count; i++)
			{
				Point endPoint = points[i];
				drawingContext.DrawLine(Pen, 
					new Point(startPoint.X, startPoint.Y).Scale(RenderSize.Width, RenderSize.Height), 
					new Point(endPoint.X, endPoint.Y).Scale(RenderSize.Width, RenderSize.Height));
				startPoint = endPoint;
			}

			// The dot is filled with Foreground, has no outline and has a radius of 2.5 in each
			// direction.
			if(HighlightedPoint != null)
				drawingContext.DrawEllipse(Foreground, null, HighlightedPoint.Value.Scale(RenderSize.Width, RenderSize.Height), 2.5, 2.5);
		}
	}





	public class GraphLineData
	{
		public Rect Borders;
		public List<Point> Points;
	}
}
