using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
	/// <summary>
	/// Draws the cells of a postflop diagram as one bar (horizontal, or vertical), each filter group's share in its
	/// colour with its hands count or percent; the cell under the mouse is the hit drawn element.
	/// </summary>
	public class PostflopDiagramViewRendered : FrameworkElement, IDrawnElementsHitTester
	{
		private readonly PostflopDiagramViewLogical logical;
		private readonly BrushCache brushCache;
		private readonly Typeface typeface = new Typeface(FontProvider.Arial, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

		public PostflopDiagramViewRendered(PostflopDiagramViewLogical logical, BrushCache brushCache)
		{
			this.logical = logical;
			this.brushCache = brushCache;
		}

		protected override void OnRender(DrawingContext dc)
		{
			foreach (var cell in logical.Cells.Where(x => x.HandsCount > 0))
			{
				var rect = GetCellRect(cell);
				dc.DrawRectangle(brushCache.GetBrush(cell.Background), null, rect);

				string text = cell.ShowPercents ? cell.Percents.ToString(CultureInfo.InvariantCulture) + "%"
					: cell.ShowHandsCount ? cell.HandsCount.ToString(CultureInfo.InvariantCulture) : null;
				if (text == null)
					continue;

				var formattedText = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, typeface,
					cell.HandsCountFontSize, brushCache.GetBrush(cell.HandsCountForeground), 1.0);
				if (formattedText.Width > rect.Width || formattedText.Height > rect.Height)
					continue;

				dc.DrawText(formattedText, new Point(rect.X + (rect.Width - formattedText.Width) / 2, rect.Y + (rect.Height - formattedText.Height) / 2));
			}

			if (logical.ShowWeakHandsPercent)
			{
				var weakText = new FormattedText(logical.WeakHandsPercent.ToString(CultureInfo.InvariantCulture) + "%", CultureInfo.InvariantCulture,
					FlowDirection.LeftToRight, typeface, 10, Brushes.White, 1.0);
				dc.DrawText(weakText, new Point(ActualWidth - weakText.Width - 2, (ActualHeight - weakText.Height) / 2));
			}
		}

		public object GetHitedDrawnElement(Point point)
		{
			return logical.Cells.FirstOrDefault(x => x.HandsCount > 0 && GetCellRect(x).Contains(point));
		}

		private Rect GetCellRect(PostflopDiagramCellRenderData cell)
		{
			return cell.IsVertical
				? new Rect(0, cell.RelativeStartPointX * ActualHeight, ActualWidth, cell.RelativeHeight * ActualHeight)
				: new Rect(cell.RelativeStartPointX * ActualWidth, 0, cell.RelativeWidth * ActualWidth, ActualHeight);
		}
	}
}
