/*
 * Shows a computed expression stat as the text of a statistics table or HUD cell, with a colour
 * chosen from the cell's colour ranges. Update clones the font options, looks up the stat,
 * evaluates it against the game-type data, formats the text and sets the foreground colour.
 * GetRootView builds the text block, with a tooltip and an optional popup on hover or click. The
 * stat is assigned in Update, so Update should run before GetRootView and ToString.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Hud;
using ZenreVex.Model;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
	public partial class ExpressionStatCellContentViewLogical : TextBlockLogical
	{
		private readonly StatCellContent<ExpressionStat> cellContent;
		private readonly StatisticsViewData data;
		private readonly StatisticsViewContext viewContext;

		private double? calcStatValue;
		
		private ExpressionStat expressionStat;


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnColoraDependancyFilterDataChanged()
        {
            // With no colour ranges or no dependency value, the colour falls back to the current
            // foreground, so nothing changes and no update is flagged.
            var newColor = ColorRangesHelper.GetColor(cellContent.ColorRanges,
                data.GameTypeStatData?.GetStatData(cellContent.ColorRangesDependancyId)?.StatValueDouble()) ?? FontOptions.Foreground;

            if (newColor != null && newColor != FontOptions.Foreground)
            {
                FontOptions.Foreground = newColor;
                RequiresUpdate = true;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Update()
        {
            // Cloning keeps colour changes from writing back into the cell's shared or default
            // font options.
            FontOptions = (cellContent.FontOptions ?? FontOptions.Default).Clone();
            expressionStat = MultyEntityExtensions.GetEntity<ExpressionStat>(cellContent.EntityId);

            var val = expressionStat == null ? null : ExpressionHelper.TryEvaluate(expressionStat.Expression, data.GameTypeStatData);

            // The value is hidden as "--" when it is missing or NaN. It is also hidden when
            // restrictions apply and the stat depends on the board or hole cards, or when it is
            // locked in an unpurchased pack.
            if (val == null || double.IsNaN(Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture)))
                Text = "--";
            else if ((viewContext.IsRestrictionsApplied && expressionStat != null && (expressionStat.DependsOnBoard() || expressionStat.DependsOnHoleCardsPs())) ||
                (expressionStat != null && expressionStat.IsLocked && !viewContext.IsPackPurchased(expressionStat.PackId)))
                Text = "--";
            else if (double.IsInfinity(Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture)))
                Text = "∞";
            else
            {
                var valAsDouble = Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture);
                // For example, 99.9999999 becomes 99 when the setting is on, so a rounded "100" is
                // never shown.
                if (ConfigDataViewGeneral.I.Display99InsteadOf100 && valAsDouble.IsAlmostEqual(100, 0.000001)) valAsDouble = 99;

                // Values below the configured threshold keep one decimal: 3.14 becomes "3.1".
                // Values at or above it are rounded to whole numbers.
                Text = valAsDouble < ConfigDataViewGeneral.I.MaxValueToDisplayOneDecimal ?
                    Math.Round(valAsDouble, 1).ToString(System.Globalization.CultureInfo.InvariantCulture) :
                    Math.Round(valAsDouble).ToString(System.Globalization.CultureInfo.InvariantCulture);

                // For 2500.4, the text is first "2500" and is then replaced by the big-number
                // format of the int 2500.
                if (valAsDouble > 1000) Text = BigNumberHelper.GetFormatted((int)valAsDouble);

                if (cellContent.ColorRanges != null && cellContent.ColorRanges.Count > 0)
                    FontOptions.Foreground = ColorRangesHelper.GetColor(cellContent.ColorRanges,
                        Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture)) ?? FontOptions.Foreground;
            }

            // When ranges exist, this later colour pass sets the final foreground whenever it
            // finds a colour.
            if (cellContent.ColorRanges == null || cellContent.ColorRanges.Count <= 0)
                return;

            // The expression's own value is used, or 0 if it is null, when restrictions apply or
            // no dependency stat is set. Otherwise the dependency stat's value is used.
            var dependency = viewContext.IsRestrictionsApplied || cellContent.ColorRangesDependancyId == 0 ?
                Convert.ToDouble(val ?? 0, System.Globalization.CultureInfo.InvariantCulture) :
                data.GameTypeStatData?.GetStatData(cellContent.ColorRangesDependancyId)?.StatValueDouble();

            // Under restrictions, only the first two colour ranges are considered.
            FontOptions.Foreground = ColorRangesHelper.GetColor(viewContext.IsRestrictionsApplied ? cellContent.ColorRanges.Take(2).ToList() : cellContent.ColorRanges,
				dependency) ?? FontOptions.Foreground;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override FrameworkElement GetRootView()
		{
				var textBlock = (TextBlock) base.GetRootView();
				textBlock.ToolTip = expressionStat?.Name ?? $"Expression stat not found ({cellContent.EntityId})";
				
                textBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                // Setting the line height to the font size keeps the rows compact.
                textBlock.LineHeight = textBlock.FontSize;

                		// If popup assigned, assign popup event handler
		if (cellContent.IsPopupAssigned && cellContent.AssignedPopupId != 0)
		{
			
			// By default the popup opens after a hover delay, which differs between the HUD and
			// other views.
			if (!ConfigStatsPopupGeneral.I.OpenAssignedPopupOnMouseClick)
			    new PopupTreeController(
                    textBlock, 
                    GetPopupWindow,
					ConfigStatsPopupGeneral.HoverDelay(viewContext.IsHud));
			else
			{
			    // The popup gets a cloned context with IsHud cleared, so this cell's context is
			    // left unchanged.
			    StatsTableCellPopupHelper.AssignPopupOnClick(textBlock,
                    cellContent.AssignedPopupId, data, 
					viewContext.Clone().Do(x => x.IsHud = false));
			}
        }

        return SetProperties(textBlock);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return $"{Text} [ES: {expressionStat?.Name}]";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Window GetPopupWindow()
		{
			// A null window means no popup opens.
			if (viewContext.IsHud && HudManager.IsPopupsDisabled) return null;

			return StatsTableCellPopupHelper.GetAssignedPopupWindow(cellContent.AssignedPopupId, data, 
			    viewContext.Clone().Do(x => x.IsHud = false));
		}
	}
}
