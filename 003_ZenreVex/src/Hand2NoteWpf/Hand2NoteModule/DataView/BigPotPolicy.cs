/*
 * Classifies a single report hand as a big win or a big loss. The thresholds belong to the
 * implementation. Because the two checks are separate methods, a hand may match neither.
 */
using ZenreVex.PopupHudEditor;
#pragma warning disable 1591
namespace ZenreVex.DataView
{
    using ZenreVex.Model;
    using ZenreVex.DataModel;
    using ZenreVex.Poker;
    using ZenreVex.DataView.Reports;
    using ZenreVex.DataView.Services;
    using ZenreVex.Database;
    using ZenreVex.Import;
    using ZenreVex.ParseAndProcess;
    using ZenreVex.DataView.HandList;

    public interface IBigPotPolicy
    {
        bool IsBigWin(ReportHandData reportHandData);
        bool IsBigLoss(ReportHandData reportHandData);
    }
}
#pragma warning restore 1591
