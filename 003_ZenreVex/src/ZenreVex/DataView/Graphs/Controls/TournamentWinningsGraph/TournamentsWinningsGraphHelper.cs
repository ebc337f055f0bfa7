/*
 * Turns ordered (summary, tournament) pairs into a normalized cumulative net-won line, grid lines
 * and a running summary. Each pair's prize and investment, converted to the target currency,
 * accumulate in graphSummary, whose running NetWon sets the amount range. Each pair's own net won
 * becomes a step vector; the vectors are merged into groups when there are more than twice
 * maxPointsCount. The range is padded to step multiples, then the vectors are summed into
 * positions mapped into 0..1 with y inverted.
 */
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;
using Vector = System.Windows.Vector;

namespace ZenreVex.DataView;

public class TournamentsWinningsGraphHelper
{
    public static TournamentWinningsGraphViewData GetViewData(List<System.Tuple<PlayerTournamentSummary, TournamentInfo>> summaries,
                                                              Currencies currency,
                                                              out TournamentWinGraphSummary graphSummary,
                                                              int maxPointsCount = 1000)
    {
        var summariesCount = summaries.Count;
        // Used only when the count exceeds 2 * maxPointsCount, so it is then at least 2. For
        // example, 2500 pairs with the default 1000 give 2.
        var maxGroupSize = summariesCount / maxPointsCount;
        var amountRange = new Common.Range(0, 0);
        // Dates are set even for an empty list, so an empty input returns default dates, a zero
        // summary and empty view data.
        graphSummary = new TournamentWinGraphSummary
        {
            Currency = currency,
            DateStarts = summaries.FirstOrDefault()?.Item1.DateStart ?? default,
            DateEnds = summaries.LastOrDefault()?.Item1.DateEnd ?? default,
        };

        if (summariesCount == 0)
        {
            return new TournamentWinningsGraphViewData();
        }

        var pointsWithoutDates = new List<Vector>();
        var groupVector = new Vector();

        for (int i = 0; i < summaries.Count; i++)
        {
            var summaryTuple = summaries[i];
            var summary = summaryTuple.Item1;
            var tournament = summaryTuple.Item2;
            // Skipped pairs add no point and don't advance x, though scaleX still divides by the
            // full count.
            if (tournament == null || summary == null)
            {
                continue;
            }

            graphSummary.IncrementWinnings(summary.Prize.ConvertCurrencies(tournament.Currency, currency), (summary.TotalMoneyInvested(tournament) ?? 0).ConvertCurrencies(tournament.Currency, currency));

            // amountRange starts at (0,0), so it always includes zero and tracks the running
            // NetWon extremes.
            if (graphSummary.NetWon < amountRange.Left)
            {
                amountRange.Left = graphSummary.NetWon;
            }

            if (graphSummary.NetWon > amountRange.Right)
            {
                amountRange.Right = graphSummary.NetWon;
            }

            var currentVector = new Vector(1.0, (summary.NetWon(tournament) ?? 0).ConvertCurrencies(tournament.Currency, currency));
            if (summariesCount > maxPointsCount * 2)
            {
                groupVector += currentVector;
                // A group vector's X sums 1.0 per member, so x advances by the group size. With
                // maxGroupSize 2, the first flush is at i=2 (three items), then every two pairs;
                // the last index flushes any partial group.
                if (i != 0 && i % maxGroupSize == 0 || i == summaries.Count - 1)//add summaries.Count - 1 as the last group. We still add points before it's full.
                {
                    pointsWithoutDates.Add(groupVector);
                    groupVector = new();
                }
            }
            else
            {
                pointsWithoutDates.Add(currentVector);
            }
        }

        var width = amountRange.Width;
        // The step is picked from the width in hundredths and converted back. A near-zero step
        // becomes 1 so the divisions below stay finite.
        var smallStep = (WinGraphHelper.GetSmallStep((int)(width * 100)) / 100.0);
        if (smallStep.IsAlmostZero(1e-05))
        {
            smallStep = 1;
        }

        // Pads two steps beyond each extreme, and the int cast truncates toward zero. With step 1,
        // Right 12.3 gives 14 and Left -3.7 gives -5.
        amountRange.Right = ((int)(amountRange.Right / smallStep) + 2) * smallStep;
        amountRange.Left = ((int)(amountRange.Left / smallStep) - 2) * smallStep;
        width = amountRange.Width;

        double scaleX = 1.0 / summariesCount;
        double scaleY = 1.0 / width;

        var position = new Vector();
        // The first point is x 0 at the height of zero net won, so the line starts from zero.
        var viewData = new TournamentWinningsGraphViewData
        {
            AmountRange = amountRange,
            VerticalGridLines = WinGraphHelper.GetHandsGridLines(summariesCount),
            HorizontalGridLines = WinGraphHelper.GetAmountGridLines((int)(amountRange.Left * 100), (int)(amountRange.Right * 100), currency.ToAmountUnits()),
            TournamensCount = summariesCount,
            Points = new List<Point> { new Point(0, amountRange.Right / width) },
        };

        foreach (var point in pointsWithoutDates)
        {
            position += point;
            // Height is (Right - Y) / width, so the top of the range maps to 0 and the bottom to
            // 1. With Left -5, Right 14 and width 19, Y 0 maps to about 0.737, matching the
            // starting point.
            viewData.Points.Add(new Point(position.X, width + (amountRange.Left - position.Y)).Scale(scaleX, scaleY));
        }

        return viewData;
    }
}
