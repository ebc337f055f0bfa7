/*
 * Works out how HUD statistics blocks fit over a poker table window relative to the 792x546 base
 * layout. GetHudTableArea gives per-axis scale factors, plus an area and gaps expressed before
 * scaling. The extension overload reads the scaling switch, minimum ratio and gaps from the
 * general HUD config.
 */
using Common;
using ZenreVex.Config;
using ZenreVex.Entities;
using System;
using System.Windows;

namespace ZenreVex.Hud
{
	public static class HudScaleHelper
	{
		/// <summary>
		/// hud statistics blocks is sized for block of this size
		/// </summary>
		public static Size BaseTableSize = new Size(792, 546);

		public static double GetScaleRatio(double tableClientWidth)
		{
			// Example: a client width of 1188 gives 1188 / 792 = 1.5.
			return tableClientWidth / BaseTableSize.Width;
		}

		public static HudTableArea GetHudTableArea(this Rect tableArea)
		{
			return GetHudTableArea(
				tableArea, 
				ConfigHudGeneral.I.EnableHudScaling, 
				ConfigHudGeneral.I.MinHudScaleRatio, 
				ConfigHudGeneral.I.HudAreaGapX, 
				ConfigHudGeneral.I.HudAreaGapY
			);
		}

		public static HudTableArea GetHudTableArea(Rect tableArea, bool toScaleHud, double minScaleRatio, double gapX, double gapY)
		{
			HudTableArea hudTableArea;

			// Without scaling, the area is the table rectangle grown by the gap on every side, at
			// scale 1.
			if (!toScaleHud)
				return new HudTableArea
				{
					ScaleX = 1, ScaleY = 1,
					PrescaledGapX = gapX,
					PrescaledGapY = gapY,
					PrescaledArea = new Rect(
						tableArea.Left - gapX,
						tableArea.Top - gapY,
						tableArea.Width + 2 * gapX,
						tableArea.Height + 2 * gapY)
				};

			var hudScaleRatioX = hudTableArea = new HudTableArea();

			// The minimum ratio sets a floor on the scale, so blocks stop shrinking on small
			// tables.
			hudScaleRatioX.ScaleX = Math.Max(minScaleRatio, tableArea.Width / BaseTableSize.Width);

			hudScaleRatioX.ScaleY = Math.Max(minScaleRatio, tableArea.Height / BaseTableSize.Height);

			// Prescaled values are divided by the clamped scale. Example: a width of 396 with
			// minimum 0.75 gives ScaleX 0.75 and a factor of 0.5 / 0.75 ≈ 0.67, so the gap is two
			// thirds of gapX. Whenever the ratio is above the minimum, the factor is 1 and the gap
			// is unchanged.
			hudScaleRatioX.PrescaledGapX = tableArea.Width / BaseTableSize.Width / hudScaleRatioX.ScaleX * gapX;
			hudScaleRatioX.PrescaledGapY = tableArea.Height / BaseTableSize.Height / hudScaleRatioX.ScaleY * gapY;

			// The same factor is applied to the base width. This gives 792 whenever the ratio is
			// above the minimum, and 528 in the 396 example.
			var newHudWidth = tableArea.Width / BaseTableSize.Width / hudScaleRatioX.ScaleX * BaseTableSize.Width;
			var hudHeight = tableArea.Height / BaseTableSize.Height / hudScaleRatioX.ScaleY * BaseTableSize.Height;
			// The area is centred on the table's centre point and widened by the prescaled gap on
			// both sides.
			hudTableArea.PrescaledArea = new Rect(
				tableArea.Center().X - hudScaleRatioX.PrescaledGapX - newHudWidth / 2,
				tableArea.Center().Y - hudScaleRatioX.PrescaledGapY - hudHeight / 2,
				newHudWidth + 2 * hudScaleRatioX.PrescaledGapX,
				hudHeight + 2 * hudScaleRatioX.PrescaledGapY);

			return hudTableArea;
		}
	}
}
