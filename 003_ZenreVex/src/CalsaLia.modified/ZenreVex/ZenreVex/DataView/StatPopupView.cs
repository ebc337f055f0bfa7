/*
 * Builds the contents of a statistics popup in WPF. Each section reads counters from Data.StatData
 * and adds labelled text either into a Grid the caller supplies, at a given row, or as a
 * horizontal panel appended to this StackPanel. Most sections come in both forms. All text goes
 * through TitleTextBlock, StatTextBlock, GetStatValueInline and GetOppsInline. These read the
 * public font option fields while each block is built, so changing a field later does not restyle
 * blocks already built. An opportunity count is added after a value only when it lies between one
 * and a configured maximum.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class StatPopupView : StackPanel
    {
        /// <summary>
        /// Source of every figure shown: StatData holds the counters, Psd gives the hand count for
        /// GameTypeOption.Id.
        /// </summary>
        protected readonly StatisticsViewData Data;
        protected readonly StatisticsViewContext Context;

        public int FilterId { get; set; }
        public Filter Filter { get; set; }

        /// <summary>
        /// Styles for titles, values, profit amounts by sign and headers, applied when each block
        /// is created.
        /// </summary>
        public FontOptions StatValueFontOptions;
        public FontOptions StatTitleFontOptions;
        public FontOptions AmountWonPositiveFontOptions;
        public FontOptions AmountWonNegativeFontOptions;
        public FontOptions HeaderFontOptions;

        protected void AddFinalStats(Grid grid, int row)
        {
            // Grid layout: title in column 0, won-hand value in column 1, then two horizontal
            // panels in columns 2 and 3, each holding its own title and value with a 16-unit left
            // gap.
            grid.AddChild(TitleTextBlock("Won Hand"), 0, row);
            grid.AddChild(StatTextBlock(Data.StatData.WonHandStatValue), 1, row);
            grid.AddHorizontalStackPanel( 2, row).WithMargin(16, 0d, 0, 0).WithChildren(TitleTextBlock("Went to SD"), StatTextBlock(Data.StatData.WentToSdStatValue));
            grid.AddHorizontalStackPanel( 3, row).WithMargin(16, 0d, 0, 0).WithChildren(TitleTextBlock("Won at SD"), StatTextBlock(Data.StatData.WonAtSdStatValue));
        }

        /// <summary>
        /// Puts the same three stats in one horizontal panel added to this panel, which is also
        /// returned; each title runs straight into its value, which starts with a space.
        /// </summary>
        protected StackPanel AddFinalStats()
        {
            return
                this.AddHorizontalStackPanel()
                .WithChildren(StatTextBlock("Won hand ", Data.StatData.WonHandStatValue),
                StatTextBlock("Went to sd ", Data.StatData.WentToSdStatValue).WithMargin(16,0d,0,0),
                StatTextBlock("Won at sd", Data.StatData.WonAtSdStatValue).WithMargin(16, 0d, 0, 0));
        }

        /// <summary>
        /// The caller supplies the weak figures; the total figures come from Data.StatData.
        /// </summary>
        protected void AddActionProfit(double weakActionProfitAvg, double weakActionProfitDispersion, Grid grid, int row)
        {
            grid.AddChild(TitleTextBlock("Action Profit (bb)"), 0, row);
            // With no cases the average cannot be divided out, so "--" is shown; its opps of 0
            // keeps any count from being appended.
            if (Data.StatData.Cases == 0)
            {
                grid.AddChild(TitleTextBlock("Total"), 1, row).WithMargin(16, 0d, 0, 0);
                grid.AddChild(StatTextBlock("--", 0), 2, row);
                return;
            }
            // Average per case rounded to two decimals, e.g. ActionProfit 15 over 4 cases gives
            // 3.75; zero takes the positive style.
            double actionProfitAvg = Math.Round(Data.StatData.ActionProfit / Data.StatData.Cases, 2);
            grid.AddChild(TitleTextBlock("Total"), 1, row).WithMargin(16, 0d, 0, 0);
            // The dispersion is rounded to a whole number with Math.Round's default to-even rule,
            // so 12.6 shows as " (±13)" and 12.5 as " (±12)".
            grid.AddChild(
                new TextBlock().WithInlines(new Inline[]
                {
                    new Run(" " + actionProfitAvg.ToString(CultureInfo.InvariantCulture))
                    .WithFontOptions(actionProfitAvg >= 0 ? AmountWonPositiveFontOptions : AmountWonNegativeFontOptions),
                new Run(string.Format(" (±{0})",Math.Round(Data.StatData.ActionProfitDispersion)))
                .WithFontOptions(StatValueFontOptions)
                }),
                2, row);
            // The weak figures are left out when both are nearly zero, or when the average is NaN.
            if (weakActionProfitAvg.IsAlmostZero() && weakActionProfitDispersion.IsAlmostZero())
            {
                return;
            }
            if (double.IsNaN(weakActionProfitAvg))
            {
                return;
            }
            // Unlike the total, the weak average is printed without rounding or a leading space,
            // in columns 3 and 4.
            grid.AddChild(TitleTextBlock("Weak"), 3, row).WithMargin(16, 0d, 0, 0);
            grid.AddChild(
                new TextBlock().WithInlines(new Inline[]
                {
                new Run(weakActionProfitAvg.ToString(CultureInfo.InvariantCulture))
                .WithFontOptions(weakActionProfitAvg >= 0 ? AmountWonPositiveFontOptions : AmountWonNegativeFontOptions),
                new Run(string.Format(" (±{0})", Math.Round(weakActionProfitDispersion)))
                .WithFontOptions(StatValueFontOptions)
                }),
                4, row);
        }

        protected void AddNextActionStats(Grid grid, int row = 0)
        {
            // A null set is replaced by an empty one so the check can run; the row is added only
            // when the hero had opportunities.
            var nextActionStats = Data.StatData.NextActionsStatDatas ?? new NextActionStatDataSet();
            if (!nextActionStats.HasOppsOnHerosAction())
            {
                return;
            }
            // Column 1 is left empty here. FCR shows fold/call/raise with the fold value's opps;
            // BX shows bet/check with the check value's opps.
            grid.Add(TitleTextBlock("Next actions"), 0, row);
            grid.AddHorizontalStackPanel(2, row).WithMargin(16, 0d, 0, 0).WithChildren(TitleTextBlock("FCR"),
            StatTextBlock($"{nextActionStats.HeroFoldsValue.ValueString}/{nextActionStats.HeroCallsValue.ValueString}/{nextActionStats.HeroRaisesValue.ValueString}", nextActionStats.HeroFoldsValue.Opps)
                        );

            grid.AddHorizontalStackPanel(3, row).WithMargin(16, 0d, 0, 0).WithChildren(TitleTextBlock("BX"),
            StatTextBlock($"{nextActionStats.HeroBetsValue.ValueString}/{nextActionStats.HeroChecksValue.ValueString}", nextActionStats.HeroChecksValue.Opps)
            );
        }

        /// <summary>
        /// When there are no hero opportunities, a new StackPanel is returned and nothing is added
        /// to this panel.
        /// </summary>
        protected StackPanel AddNextActionStats()
        {
            NextActionStatDataSet nextActionStats = Data.StatData.NextActionsStatDatas ?? new NextActionStatDataSet();
            if (nextActionStats.HasOppsOnHerosAction())
            {
                return
                    this.AddHorizontalStackPanel()
                    .WithChildren(
                    TitleTextBlock("Next actions : FCR"),
                    StatTextBlock($"{nextActionStats.HeroFoldsValue.ValueString}/{nextActionStats.HeroCallsValue.ValueString}/{nextActionStats.HeroRaisesValue.ValueString}", nextActionStats.HeroFoldsValue.Opps).WithMargin(8, 0.0, 0, 0),
                    TitleTextBlock("BX").WithMargin(16,0d,0,0),
                    StatTextBlock($"{nextActionStats.HeroBetsValue.ValueString}/{nextActionStats.HeroChecksValue.ValueString}", nextActionStats.HeroChecksValue.Opps).WithMargin(8, 0.0, 0, 0));
            }
            return new StackPanel();
        }

        protected TextBlock TitleTextBlock(string text)
        {
            return text.ToTextBlock(StatTitleFontOptions).AlignLeftCenter();
        }

        protected Run TitleInline(string text)
        {
            return text.ToRun(StatTitleFontOptions);
        }

        protected TextBlock StatTextBlock(StatValue statValue)
        {
            return StatTextBlock(statValue.ValueString, statValue.Opps);
        }

        /// <summary>
        /// The count is added only when 0 &lt; opps &lt;= MaxOppsToShowOpps; with a maximum of 100,
        /// 40 is shown, while 250 and 0 are not. Callers pass 0 to show the value alone.
        /// </summary>
        protected TextBlock StatTextBlock(string statValue, long opps)
        {
            TextBlock tb = new TextBlock();
            tb.Inlines.Add(GetStatValueInline(statValue));
            if (opps <= ConfigDataViewGeneral.I.MaxOppsToShowOpps && opps > 0)
            {
                tb.Inlines.Add(GetOppsInline(opps));
            }
            return tb.AlignLeftCenter();
        }

        /// <summary>
        /// The title run comes first and keeps the title font; the value run follows after a space.
        /// </summary>
        protected TextBlock StatTextBlock(string statTitle, string statValue, long opps)
        {
            TextBlock statTextBlock = new TextBlock();
            statTextBlock.Inlines.Add(statTitle.ToRun(StatTitleFontOptions));
            statTextBlock.Inlines.Add(GetStatValueInline(statValue));
            if (opps <= ConfigDataViewGeneral.I.MaxOppsToShowOpps && opps > 0)
            {
                statTextBlock.Inlines.Add(GetOppsInline(opps));
            }
            return statTextBlock.AlignLeftCenter();
        }

        protected TextBlock StatTextBlock(string title, StatValue statValue)
        {
            return StatTextBlock(title, statValue.ValueString, statValue.Opps);
        }

        protected Run GetStatValueInline(string statValue)
        {
            // The leading space keeps the value apart from any title run placed before it.
            return (" " + statValue).ToRun(StatValueFontOptions);
        }

        protected Run GetOppsInline(long opps)
        {
            Run run = new Run();
            // Concatenating null adds nothing, so opps 40 becomes " (40)" with
            // IsOpportunitiesInScopes set and " 40" without it.
            run.Text = " " + (ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? "(" : (string)null) + opps + (ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? ")" : (string)null);
            // Colour, size and font family come from the configuration and a fixed font, not from
            // the font option fields.
            run.Foreground = BrushCache.Default.GetBrush(ConfigDataViewGeneral.I.OppsForegroundBrush);
            run.FontSize = ConfigDataViewGeneral.I.OppsFontSize;
            run.FontFamily = FontProvider.Arial;
            return run;
        }

        protected TextBlock GetHeaderTextBlock(string title)
        {
            // ToUpper uses the current culture's casing rules.
            return title.ToUpper().ToTextBlock(HeaderFontOptions);
        }

        protected void AddNextVillActions(Grid grid, int row)
        {
            // Unlike the hero rows, a null set returns early here instead of being replaced by an
            // empty one.
            NextActionStatDataSet nextActionStats = Data.StatData.NextActionsStatDatas;
            if (nextActionStats == null || !nextActionStats.HasOppsOnVillsAction())
            {
                return;
            }
            // Five columns: row title, FCR label, fold/call/raise values, BX label, bet/check
            // values.
            grid.AddChild(TitleTextBlock("Next Villain Actions"), 0, row);

            grid.AddChild(TitleTextBlock("FCR"), 1, row).WithMargin(16, 0d, 0, 0);
            grid.AddChild(
                StatTextBlock($"{nextActionStats.VillFoldsValue.ValueString}/{nextActionStats.VillCallsValue.ValueString}/{nextActionStats.VillRaisesValue.ValueString}", nextActionStats.VillFoldsValue.Opps),
                2, row);

            grid.AddChild(TitleTextBlock("BX"), 3, row).WithMargin(16, 0d, 0, 0);
            grid.AddChild(
                StatTextBlock($"{nextActionStats.VillBetsValue.ValueString}/{nextActionStats.VillChecksValue.ValueString}", nextActionStats.VillChecksValue.Opps),
                4, row);
        }

        /// <summary>
        /// Stack form: the panel is added to this panel and not returned.
        /// </summary>
        protected void AddNextVillActionData()
        {
            NextActionStatDataSet villActionStats = Data.StatData.NextActionsStatDatas;
            if (villActionStats == null || !villActionStats.HasOppsOnVillsAction())
            {
                return;
            }
            this.AddHorizontalStackPanel()
                .WithChildren(
                TitleTextBlock("Actions of Next Villain: "),
                StatTextBlock("FCR", $"{villActionStats.VillFoldsValue.ValueString}/{villActionStats.VillCallsValue.ValueString}/{villActionStats.VillRaisesValue.ValueString}", villActionStats.VillFoldsValue.Opps),
                StatTextBlock("BX", $"{villActionStats.VillBetsValue.ValueString}/{villActionStats.VillChecksValue.ValueString}", villActionStats.VillChecksValue.Opps));
        }

        protected void AddFrequency(Grid grid, int row)
        {
            double frequency;
            grid.AddChild(TitleTextBlock("Frequency (per 1000 hands)"), 0, row);
            grid.AddChild(TitleTextBlock("Cases"), 1, row).WithMargin(16, 0d, 0, 0);
            // Rate per 1000 hands, e.g. 30 cases over 12000 hands gives 30 * 1000 / 12000 = 2.5;
            // the value is rounded to two decimals.
            frequency = Math.Round(Data.StatData.Cases * 1000.0 / Data.Psd.GetHandsCount(Data.GameTypeOption.Id), 2);
            // Passing opps 0 shows the rate without a count.
            grid.AddChild(StatTextBlock(frequency.ToString(CultureInfo.InvariantCulture), 0), 2, row);

            grid.AddChild(TitleTextBlock("Opportunities"), 3, row).WithMargin(16, 0d, 0, 0);
            frequency = Math.Round(Data.StatData.Opportunities * 1000.0 / Data.Psd.GetHandsCount(Data.GameTypeOption.Id), 2);
            grid.AddChild(StatTextBlock(frequency.ToString(CultureInfo.InvariantCulture), 0), 4, row);
        }

        protected void AddFrequency()
        {
            // Same two rates as the grid form, written as one sentence in a single TextBlock.
            var frequency = Math.Round(Data.StatData.Cases * 1000.0 / Data.Psd.GetHandsCount(Data.GameTypeOption.Id), 2);
            var opportunities = Math.Round(Data.StatData.Opportunities * 1000.0 / Data.Psd.GetHandsCount(Data.GameTypeOption.Id), 2);
            this.AddChild(
                new TextBlock().WithInlines(
                GetStatValueInline(frequency.ToString(CultureInfo.InvariantCulture)),
                TitleInline(" cases and "),
                GetStatValueInline(opportunities.ToString(CultureInfo.InvariantCulture)),
                TitleInline(" opportunities per 1000 hands")));
        }

        public TextBlock AddActionProfitDetail(string title, double actionProfit, Grid grid, int column, int row)
        {
            TextBlock textBlock;
            // Rows are added until the requested one exists, e.g. with 2 rows and row 4 it adds 3
            // Auto rows, giving 5.
            if (grid.RowDefinitions.Count <= row)
            {
                grid.AddRows(row + 1 - grid.RowDefinitions.Count, GridLength.Auto, 0);
            }
            // The title goes in the given column and the value in the next one; every block gets a
            // 16-unit left gap except a title in column 0.
            grid.AddChild(TitleTextBlock(title), column, row).WithMargin(column == 0 ? 0 : 16, 0d, 0, 0);
            // The value is rounded to two decimals; negative amounts take the negative style and
            // zero the positive one.
            textBlock = grid.AddChild(new TextBlock { Text = actionProfit.Rounded(2).ToString(CultureInfo.InvariantCulture) }.WithFontOptions(actionProfit < 0 ? AmountWonNegativeFontOptions : AmountWonPositiveFontOptions), column + 1, row);
            textBlock.WithMargin(16, 0d, 0, 0);
            return textBlock;
        }
    }
}
