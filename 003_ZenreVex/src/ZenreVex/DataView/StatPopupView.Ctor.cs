using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class StatPopupView
    {
        /// <summary>
        /// The detailed statistics of one filter's stat (the subclasses add the parts of a preflop or postflop stat).
        /// </summary>
        protected StatPopupView(int filterId, StatisticsViewData data, StatisticsViewContext context)
        {
            FilterId = filterId;
            Filter = filterId.GetEntity<Filter>();
            Data = data;
            Context = context;
            Orientation = Orientation.Vertical;

            var valueFont = FontOptions.Default;
            StatValueFontOptions = valueFont.Clone();
            StatTitleFontOptions = new FontOptions { FontSize = valueFont.FontSize, Foreground = ConfigDataViewGeneral.I.OppsForegroundBrush ?? valueFont.Foreground };
            HeaderFontOptions = new FontOptions { FontSize = valueFont.FontSize, Foreground = valueFont.Foreground, IsBold = true };
            AmountWonPositiveFontOptions = new FontOptions { FontSize = valueFont.FontSize, Foreground = "#FF4CAF50" };
            AmountWonNegativeFontOptions = new FontOptions { FontSize = valueFont.FontSize, Foreground = "#FFF44336" };
        }

        /// <summary>
        /// The stat's name and the player's notes on it (not in a range research report, whose cells have no note
        /// marker either), then how often it happens, how the hands ended and what followed.
        /// </summary>
        protected void AddCommonStats()
        {
            this.AddChild(GetHeaderTextBlock(Filter?.Name ?? string.Empty));
            if (!Context.IsRangeResearchReport)
                this.AddChild(new StatNotesDialogView(Data, Context, FilterId));
            if (Data.StatData == null)
                return;

            var grid = this.AddChild(new Grid().AddColumns(5, System.Windows.GridLength.Auto)).WithMargin(0.0, 8.0, 0.0, 0.0);
            grid.AddRows(4);
            if (Data.Psd != null && Data.GameTypeOption != null)
                AddFrequency(grid, 0);
            AddFinalStats(grid, 1);
            AddNextActionStats(grid, 2);
            AddNextVillActions(grid, 3);
        }
    }
}
