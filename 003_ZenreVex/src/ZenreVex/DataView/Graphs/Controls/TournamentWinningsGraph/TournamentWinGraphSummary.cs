/*
 * Accumulates tournament results, fed one at a time through IncrementWinnings, into totals, a
 * count and an average per-tournament ROI, from which net winnings and ROI percentage are derived.
 */
using ZenreVex.Poker;
using System;
using Common;

namespace ZenreVex.DataView;

public class TournamentWinGraphSummary
{
    public DateTime DateStarts { get; set; }

    public DateTime DateEnds { get; set; }

    public int TournamentsCount { get; private set; }

    public double Prizes { get; private set; }

    public double BuyIns { get; private set; }

    public double Roi { get; private set; }

    private int paidTournamentsCount;

    public double RoiInPercents => (Roi * 100).Rounded(2);

    public double NetWon => Prizes - BuyIns;

    public Currencies Currency { get; set; }

    public void IncrementWinnings(double prize, double buyins)
    {
        Prizes += prize;
        BuyIns += buyins;
        if (buyins > 0)
        {
            // Running mean of each paid tournament's ROI, skipping free ones; e.g. prize 30 on
            // buy-in 10 gives 2, then prize 0 on 10 gives (2·1 − 1)/2 = 0.5.
            Roi = ((Roi * paidTournamentsCount) + ((prize - buyins) / buyins)) / (paidTournamentsCount + 1);
            paidTournamentsCount++;
        }

        TournamentsCount++;
    }
}
