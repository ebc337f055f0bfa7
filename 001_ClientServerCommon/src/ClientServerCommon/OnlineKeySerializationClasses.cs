/*
 * Protobuf model of the packs a user owns outright and the packs held by dated subscription. It
 * answers which packs are usable now and when a given pack expires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Common;
using ProtoBuf;

namespace ClientServerCommon
{
    [ProtoContract]
    public partial class PurchasedPacksInfo
    {
        [ProtoMember(1)]
        public List<string> PurchasedPacksIds;

        [ProtoMember(2)]
        public List<SubscribedPackInfo> SubscribedPacks;

        /// <summary>
        /// Subscriptions are filtered with a predicate that keeps only packs absent from
        /// purchasedPacksIds, so a pack bought outright is not also kept as a subscription.
        /// </summary>
        public PurchasedPacksInfo(List<string> purchasedPacksIds, IEnumerable<SubscribedPackInfo> subscribedPacks)
        {
            PurchasedPacksIds = new List<string>();
            SubscribedPacks = new List<SubscribedPackInfo>();
            PurchasedPacksIds = purchasedPacksIds;
            SubscribedPacks=subscribedPacks.ToList(x => !purchasedPacksIds.Contains(x.PackId));
        }

        public IEnumerable<string> GetActivePacksIds()
        {
            // Union drops duplicates. Purchased packs always count, and subscribed ones count only
            // while not expired, e.g. purchased {A} plus subscriptions B (active) and C (expired)
            // gives {A, B}.
            return PurchasedPacksIds.Union(SubscribedPacks.Where(x => x.IsActiveNow).Select(x => x.PackId));
        }

        /// <summary>
        /// Purchased packs report DateTime.MaxValue as their expiry. Unknown packs report null and
        /// false.
        /// </summary>
        public bool IsPackPurchased(string packId, out DateTime? dateExpired)
        {
            if (PurchasedPacksIds.Contains(packId))
            {
                dateExpired = DateTime.MaxValue;
                return true;
            }
            var subscribedPackInfo = SubscribedPacks.FirstOrDefault(x => x.PackId == packId);
            if (subscribedPackInfo == null)
            {
                dateExpired = null;
                return false;
            }
            dateExpired = subscribedPackInfo.DateExpired;
            // Compared against local DateTime.Now, and an expiry equal to now still counts as
            // active.
            return subscribedPackInfo.DateExpired >= DateTime.Now;
        }
    }

    [ProtoContract]
    public class SubscribedPackInfo
    {
        [ProtoMember(1)]
        public string PackId;
        [ProtoMember(2)]
        public DateTime DateExpired;
        public bool IsActiveNow { get { return DateExpired >= DateTime.Now; } }
        /// <summary>
        /// Rounds to the nearest day and clamps at zero, e.g. 2.6 days gives 3, and an expiry
        /// already passed gives 0. Math.Round's default to-even rounding makes 2.5 give 2.
        /// </summary>
        public int DaysLeft { get { return (int)Math.Max(0, Math.Round((DateExpired - DateTime.Now).TotalDays)); } }
    }

}
