/*
 * Holds hand counts for one nickname-room pair and derives VPIP and PFR percentages from them,
 * computing each once on first read and caching it.
 */
using System;
using Common;
using ZenreVex.Poker;
using ProtoBuf;
using ZenreVex.DataView;

namespace ZenreVex.DataModel
{
    public class RegDefineStats
    {
        public NicknameRoom NicknameRoom; 

        public int Hands;
        public int HandsVpip;
        public int HandsPfr;

        Lazy<double> lazyVpip;
        public Lazy<double> lazyPfr;

        /// <summary>
        /// Set the counts before first reading Vpip or Pfr, since later changes to them are not
        /// reflected.
        /// </summary>
        public RegDefineStats()
        {
            lazyVpip = new Lazy<double>(CalculateVpip);
            lazyPfr = new Lazy<double>(CalculatePfr);
        }

        public double Vpip => lazyVpip.Value;
        public double Pfr => lazyPfr.Value;

        double CalculateVpip()
        {
            // Example: HandsVpip 37 over Hands 100 rounds to 0.37, giving 37; zero Hands yields
            // 100.
            if (Hands != 0)
                return Math.Round((double)HandsVpip / Hands, 2) * 100;

            return 100;
        }

        double CalculatePfr()
        {
            if (Hands != 0)
                return Math.Round((double)HandsPfr / Hands, 2) * 100;

            return 100;
        }
    }
}
