namespace ZenreVex
{
    using System;
    using ClientServerCommon;
    using ZenreVex.ParseAndProcess;

    public partial class LicenseProvider
    {
        /// <summary>The limits of the free version: NL cash up to $0.25 bb, limit cash up to $2 bb, tournaments up to $13 buy-in (in cents).</summary>
        public static readonly SubscriptionInfo FreeLimits = new SubscriptionInfo
        {
            NlCashMaxBb = 25,
            LimCashMaxBb = 200,
            MaxBuyIn = 1300
        };

        /// <summary>
        /// Whether the hand is within what the user may use: any hand during an active trial, the subscription's
        /// limits while it runs, else the free limits.
        /// </summary>
        public static bool Hits(Hand hand, TrialInfo trialInfo, SubscriptionInfo subscriptionInfo)
        {
            if (trialInfo != null && trialInfo.IsActive)
            {
                return true;
            }

            var limits = subscriptionInfo != null && subscriptionInfo.IsActive && subscriptionInfo.DateEnds > DateTime.Now
                ? subscriptionInfo
                : FreeLimits;

            var amount = hand.IsTourney ? hand.TournamentInfo.BuyIn : hand.BBAmount;

            return limits.CoversLimits((int)Math.Ceiling(Math.Round(amount * 100, 6)), hand.IsTourney, hand.IsLimit);
        }
    }
}
