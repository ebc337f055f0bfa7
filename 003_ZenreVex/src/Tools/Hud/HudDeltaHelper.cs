using System;
using System.Linq;
using System.Windows;
using ZenreVex.Model;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Hud
{
	public class HudDeltaHelper
	{
		#region Position
		public static Point GetPosition(
			HudDeltaParams pars, 
			Size tableWindowAreSize, 
			double hudAreaGapX, double hudAreaGapY)
		{
			Point origin;
			Point delta;
			Point pos;

			// initial calculations
			origin = HudOriginsProvider.GetOrigin(pars.SeatNmb, pars.TableSize);

			// scale origin to hud area size
			pos = origin.Scale(tableWindowAreSize.Width, tableWindowAreSize.Height);

			// translate origin to hud area
			// now we have the LeftUp,RightUp,LeftBottom,RightBotton
			// corner of the hud area
			pos = pos.Shift(hudAreaGapX, hudAreaGapY);

			// delta by hud and table sizes
			delta = ConfigHudDeltas.I.GetDelta(pars);

			// convert to table area size
			pos = pos.Shift(
				delta.X * tableWindowAreSize.Width,
				delta.Y * tableWindowAreSize.Height);

			if (IsInVisibleArea(pos, tableWindowAreSize, hudAreaGapX, hudAreaGapY))
				return pos;

			// remove all user deltas for current table and seat
			ConfigHudDeltas.I.HudUserDeltas.RemoveAll(x => x.Hits(pars));
			ConfigHudDeltas.I.Save();

			// return to origin position
			return HudOriginsProvider.GetOrigin(pars.SeatNmb, pars.TableSize)
				.Scale(tableWindowAreSize.Width, tableWindowAreSize.Height)
				.Shift(hudAreaGapX, hudAreaGapY);
		}
		#endregion

		#region Is In Visible Area
		public static bool IsInVisibleArea(
			Point point,
			Size tableWindowAreaSize,
			double hudAreaGapX, double hudAreaGapY)
		{
			Size hudAreaSize = GetHudAreaSize(tableWindowAreaSize, hudAreaGapX, hudAreaGapY);
			return 0 <= point.X && point.X <= hudAreaSize.Width
				&& 0 <= point.Y && point.Y <= hudAreaSize.Height;
		}
		#endregion

		#region GetHudAreaSize
		public static Size GetHudAreaSize(Size tableWindowAreaSize, double hudAreaGapX, double hudAreaGapY)
		{
			return new Size(
				tableWindowAreaSize.Width + 2 * hudAreaGapX,
				tableWindowAreaSize.Height + 2 * hudAreaGapY);
		}
		#endregion

		#region GetDeltaToHitVisibleArea
		public static Point GetDeltaToHitVisibleArea(Point position, Size hudAreaSize)
		{
			Point inVisibleAreaPoint = new Point(
				Math.Max(0, Math.Min(position.X, hudAreaSize.Width)),
				Math.Max(0, Math.Min(position.Y, hudAreaSize.Height)));
			return new Point(inVisibleAreaPoint.X - position.X, inVisibleAreaPoint.Y - position.Y);
		}
		#endregion
	}
}
