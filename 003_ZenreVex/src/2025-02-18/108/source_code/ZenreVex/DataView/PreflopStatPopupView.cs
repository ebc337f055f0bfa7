/*
 * Builds parts of a preflop stat popup into the view's own StackPanel. One part is a preflop range
 * diagram, or two side by side when two config flags are set. The other is a bet-sizing grid with
 * one row per sizing option that has recorded cases. Each row can show the stat with a hover
 * diagram and, when present, the hero's next-action split.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class PreflopStatPopupView : StatPopupView
    {
        private FrameworkElement AddPreflopDiagram()
        {
            PreflopDiagramOptions preflopDiagramOptions = new PreflopDiagramOptions
            {
                SizeId = PreflopDiagramAllowedSizes.GetMaxSize().Id,
                FilterId = FilterId
            };
            // Both flags must be true to split. The sixth constructor argument is then true for
            // the first diagram and false for the second; otherwise it is null and one diagram is
            // shown.
            if (ConfigPreflopDiagram.I.DisplayAlternativeRangeInStatInfo && ConfigPreflopDiagram.I.SeparateAlternativeRangeInStatInfo)
            {
                return ((StackPanel)this).AddHorizontalStackPanel()
                    .WithChildren(
                        new PreflopDiagramViewLogical(preflopDiagramOptions, Data, Context, false, 0, true, null).GetRootView().PackIntoClippingBorder(3.0),
                        new PreflopDiagramViewLogical(preflopDiagramOptions, Data, Context, false, 0, false, null).GetRootView().PackIntoClippingBorder(3.0).WithMargin(16.0, 0.0, 0.0, 0.0))
                    .AlignToLeft()
                    .WithMargin(0.0, 8.0, 0.0, 0.0);
            }
            return ((StackPanel)this).AddChild(new PreflopDiagramViewLogical(preflopDiagramOptions, Data, Context, false, 0, null, null).GetRootView().PackIntoClippingBorder(3.0).WithMargin(0.0, 8.0, 0.0, 0.0).AlignToLeft());
        }

        protected void AddBetSizing()
        {
            List<BetSizingOption> list = Filter.GetBetSizingOptions();
            // With no sizing options, neither the header nor the grid is added.
            if (list.Count == 0)
            {
                return;
            }
            ((StackPanel)this).AddChild(GetHeaderTextBlock("Bet Sizing")).WithMargin(0.0, 16.0, 0.0, 0.0);
            // There are four auto-width columns: title, stat, FCR and BX.
            Grid grid = new Grid().AddColumns(4, GridLength.Auto, 0.0);
            ((StackPanel)this).AddChild(grid).WithMargin(0.0, 8.0, 0.0, 0.0);
            int num = 0;
            // This check comes after the header and grid are added, so a null data set leaves a
            // header over an empty grid.
            if (Data.StatData.BetSizingDataSet == null)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                BetSizingOption betSizingOption = list[i];
                StatValue statValue = Data.StatData.BetSizingDataSet.GetStatValue(betSizingOption.IdShort);
                // num counts only shown rows, so skipped options leave no gaps. If options 0–2
                // exist and option 1 has zero cases, rows 0 and 1 are filled.
                if (statValue.Cases != 0)
                {
                    grid.AddRows(1);
                    grid.AddChild(TitleTextBlock(betSizingOption.Description), 0, num).AlignLeftCenter();
                    grid.AddChild(StatTextBlock(statValue.ValueString, statValue.Opps), 1, num).AlignLeftCenter().WithMargin(8.0, 0.0, 0.0, 0.0)
                        .WithPreflopDiagramOnHover(new PreflopDiagramOptions(FilterId), Data, Context, false, betSizingOption.IdShort, null);
                    NextHerosActionsStatData nexHerosAction = Data.StatData.BetSizingDataSet.GetNexHerosAction(betSizingOption.IdShort);
                    if (nexHerosAction != null)
                    {
                        // The FCR opportunity count comes from the fold value and the BX count
                        // from the check value.
                        grid.AddChild(StatTextBlock("→ FCR", $"{nexHerosAction.HeroFoldsValue.ValueString}/{nexHerosAction.HeroCallsValue.ValueString}/{nexHerosAction.HeroRaisesValue.ValueString}", nexHerosAction.HeroFoldsValue.Opps), 2, num).WithMargin(8.0, 0.0, 0.0, 0.0);
                        grid.AddChild(StatTextBlock("BX", $"{nexHerosAction.HeroBetsValue.ValueString}/{nexHerosAction.HeroChecksValue.ValueString}", nexHerosAction.HeroChecksValue.Opps), 3, num).WithMargin(16.0, 0.0, 0.0, 0.0);
                    }
                    num++;
                }
            }
        }
    }
}
