/*
 * Pairs a Hand with a HitedPlayer name string as a plain value holder.
 */
using System;
using ZenreVex.Poker;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
#pragma warning disable 1591
namespace ZenreVex.FilterEditor
{
    public struct HandHitedTest
    {
        public Hand Hand;
        public String HitedPlayer;
    }
}
#pragma warning restore 1591
