/*
 * Draws a chart grid as a WPF element, with vertical and horizontal lines at fractional offsets
 * inside a plot area that leaves 50 px on the right and 20 px at the bottom for labels. Each line
 * picks one of three lazily built frozen pens, and titled lines get a text label below or to the
 * right of the plot.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace ZenreVex.DataView
{
	public class GraphGrid : FrameworkElement
	{
		/// <summary>
		/// AffectsRender redraws when a new list is assigned; changing items in the same list does
		/// not trigger a redraw.
		/// </summary>
		public static readonly DependencyProperty VerticalLinesProperty = DependencyProperty.Register("VerticalLines", typeof(List<GraphGridLineData>), typeof(GraphGrid), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		public static readonly DependencyProperty HorizontalLinesProperty = DependencyProperty.Register("HorizontalLines", typeof(List<GraphGridLineData>), typeof(GraphGrid), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Brush changes do not redraw, and each pen copies its brush only once on first use.
		/// </summary>
		public static readonly DependencyProperty Brush1Property = DependencyProperty.Register("Brush1", typeof(Brush), typeof(GraphGrid),new PropertyMetadata(null));

		public static readonly DependencyProperty Brush2Property = DependencyProperty.Register("Brush2", typeof(Brush), typeof(GraphGrid), new PropertyMetadata(null));

		public static readonly DependencyProperty Brush3Property = DependencyProperty.Register("Brush3", typeof(Brush), typeof(GraphGrid), new PropertyMetadata(null));


		public List<GraphGridLineData> VerticalLines
		{
			get { return (List<GraphGridLineData>)GetValue(VerticalLinesProperty); }
			set { SetValue(VerticalLinesProperty, value); }
		}

		public List<GraphGridLineData> HorizontalLines
		{
			get { return (List<GraphGridLineData>)GetValue(HorizontalLinesProperty); }
			set { SetValue(HorizontalLinesProperty, value); }
		}

		public Brush Brush1
		{
			get { return (Brush)GetValue(Brush1Property); }
			set { SetValue(Brush1Property, value); }
		}

		public Brush Brush2
		{
			get { return (Brush)GetValue(Brush2Property); }
			set { SetValue(Brush2Property, value); }
		}

		public Brush Brush3
		{
			get { return (Brush)GetValue(Brush3Property); }
			set { SetValue(Brush3Property, value); }
		}

		private Pen pen1;
		public Pen Pen1
		{
			get
			{
				// The pen is built on first access with the current Brush1 and frozen; setting
				// Brush1 later does not change it.
				if (pen1 == null)
				{
					pen1 = new Pen(Brush1, 0.5);
					pen1.Freeze();
				}

				return pen1;
			}
		}

		private Pen pen2;
		public Pen Pen2
		{
			get
			{
				if (pen2 == null)
				{
					pen2 = new Pen(Brush2, 0.5);
					pen2.Freeze();
				}

				return pen2;
			}
		}

		private Pen pen3;
		public Pen Pen3
		{
			get
			{
				if (pen3 == null)
				{
					pen3 = new Pen(Brush3, 1);
					pen3.Freeze();
				}

				return pen3;
			}
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			Size marginSize = new Size(50, 20);
			var axeSize = new Size(RenderSize.Width - marginSize.Width, RenderSize.Height - marginSize.Height);

			// Returning here also skips the horizontal lines.
			if (VerticalLines == null) return;

			Pen pen;
			foreach (var lineData in VerticalLines)
			{
				// Highlight wins over main axis, and other lines get Pen1; Pen1 and Pen2 are 0.5
				// px wide, Pen3 is 1 px.
				pen = lineData.IsHighlightedAxe ? Pen2 : (lineData.IsMainAxe ? Pen3 : Pen1);
				// Offset is a fraction of the plot width, e.g. 0.5 with a 450 px plot gives x =
				// 225.
				drawingContext.DrawLine(pen, new Point(lineData.Offset * axeSize.Width, 0), new Point(lineData.Offset * axeSize.Width, axeSize.Height));

				if (lineData.Title != null)
				{
					Brush brush = lineData.IsTitleHighlighed ? Brush3 : Brush2;

					FormattedText text = CreateFormattedText(lineData.Title, brush, 12);

					// The label is centred under the line, 5 px below the plot.
					drawingContext.DrawText(text, new Point(lineData.Offset * axeSize.Width - text.Width / 2, axeSize.Height + 5d));
				}
			}

			if (HorizontalLines == null) return;

			foreach (var lineData in HorizontalLines)
			{
				pen = lineData.IsHighlightedAxe ? Pen2 : (lineData.IsMainAxe ? Pen3 : Pen1);
				drawingContext.DrawLine(pen, new Point(0, axeSize.Height * lineData.Offset), new Point(axeSize.Width, axeSize.Height * lineData.Offset));

				if (lineData.Title != null)
				{
					Brush brush = lineData.IsTitleHighlighed ? Brush3 : Brush2;

					FormattedText text = CreateFormattedText(lineData.Title, brush, 12);

					// The label sits 5 px right of the plot, centred vertically on the line.
					drawingContext.DrawText(text, new Point(axeSize.Width + 5d, axeSize.Height * lineData.Offset - text.Height / 2));
				}
			}
		}

		private FormattedText CreateFormattedText(string text, Brush brush, double fontSize)
		{
			// Labels use invariant culture and one fixed font at the given size.
			return new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, ZenreVex.Common.FontProvider.Roboto, fontSize, brush);
		}
	}
}
