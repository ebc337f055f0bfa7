using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;

namespace ZenreVex.DataView
{
	public partial class BlindsToStealBbSbViewLogical
	{
		/// <summary>
		/// The chance (in percent) that at least one of the blinds raises the steal: 1 - (1 - bb)(1 - sb).
		/// </summary>
		private double? CalculateRaise(double? raiseBb, double? raiseSb)
		{
			if (!raiseBb.HasValue || !raiseSb.HasValue)
				return null;

			return Cache(100 * (1 - (1 - raiseBb.Value / 100) * (1 - raiseSb.Value / 100)));
		}

		/// <summary>
		/// The chance (in percent) that the steal is called and not raised: the SB calls and the BB does not raise
		/// (folds or calls), or the SB folds and the BB calls.
		/// </summary>
		private double? CalculateCall(double? foldBb, double? foldSb, double? callBb, double? callSb)
		{
			if (!foldBb.HasValue || !foldSb.HasValue || !callBb.HasValue || !callSb.HasValue)
				return null;

			double bbFold = foldBb.Value / 100;
			double bbCall = callBb.Value / 100;
			double sbFold = foldSb.Value / 100;
			double sbCall = callSb.Value / 100;

			return Cache(100 * (sbCall * (bbFold + bbCall) + sbFold * bbCall));
		}

		/// <summary>
		/// The chance (in percent) that both blinds fold to the steal: bb * sb.
		/// </summary>
		private double? CalculateFold(double? foldBb, double? foldSb)
		{
			if (!foldBb.HasValue || !foldSb.HasValue)
				return null;

			return Cache(100 * (foldBb.Value / 100) * (foldSb.Value / 100));
		}

		private double Cache(double value)
		{
			value = Math.Max(0, Math.Min(100, value));
			cachedValue = value;
			StatValueString = value <= ConfigDataViewGeneral.I.MaxValueToDisplayOneDecimal
				? Math.Round(value, 1).ToString(CultureInfo.InvariantCulture)
				: Math.Round(value).ToString(CultureInfo.InvariantCulture);
			return value;
		}

		public override FrameworkElement UpdateRootView(FrameworkElement rootView)
		{
			var textBlock = (TextBlock)rootView;
			textBlock.Inlines.Clear();

			var font = Font ?? FontOptions.Default;
			double opacity = Opacity > 0 ? Opacity : 1;

			if (SubstituteByVsHero && StatValueStringVsHero != null)
			{
				textBlock.Inlines.Add(new Run(StatValueStringVsHero).WithFontOptions(VsHeroFont ?? font).WithForegroundOpacity(opacity));
				if (ShowVsHeroOpportunities)
					textBlock.Inlines.Add(new Run(OpportunitiesVsHero.ToString(CultureInfo.InvariantCulture)).WithFontOptions(OpportunitiesFontOptions ?? font).WithForegroundOpacity(opacity));
				return rootView;
			}

			textBlock.Inlines.Add(new Run(StatValueString ?? "--").WithFontOptions(font).WithForegroundOpacity(opacity));
			if (ShowOpportunities)
			{
				textBlock.Inlines.Add(new Run((ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? "(" : null) + Opportunities.ToString(CultureInfo.InvariantCulture) + (ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? ")" : null))
					.WithFontOptions(OpportunitiesFontOptions ?? font).WithForegroundOpacity(opacity));
			}

			if (ShowVsHeroStatValue && StatValueStringVsHero != null)
			{
				textBlock.Inlines.Add(new Run("(").WithFontOptions(font).WithForegroundOpacity(opacity));
				textBlock.Inlines.Add(new Run(StatValueStringVsHero).WithFontOptions(VsHeroFont ?? font).WithForegroundOpacity(opacity));
				if (ShowVsHeroOpportunities)
					textBlock.Inlines.Add(new Run(OpportunitiesVsHero.ToString(CultureInfo.InvariantCulture)).WithFontOptions(OpportunitiesFontOptions ?? font).WithForegroundOpacity(opacity));
				textBlock.Inlines.Add(new Run(")").WithFontOptions(font).WithForegroundOpacity(opacity));
			}

			return rootView;
		}

		public override FrameworkElement GetRootView()
		{
			var textBlock = new TextBlock();
			UpdateRootView(textBlock);

			var font = Font ?? FontOptions.Default;
			textBlock.LineHeight = font.FontSize;
			textBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;

			return SetProperties(textBlock);
		}

		public override string ToString()
		{
			return (SubstituteByVsHero ? StatValueStringVsHero + "h" : StatValueString) + "[blinds vs steal]";
		}
	}
}
