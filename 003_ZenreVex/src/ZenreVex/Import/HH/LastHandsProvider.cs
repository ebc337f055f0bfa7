/*
 * Keeps recent hands in a lock-guarded dictionary keyed by game number and returns a player's
 * hands from it, filtered to the player's room and to hands where the player put money in
 * voluntarily, newest first. TryAddLastHand stores a hand only while AutoImportWorker is started
 * and the hand has the hero. LastHandsProviderDebug implements the same interface by reading hands
 * from lastHands.txt in the working directory, whatever the player.
 */
using Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ZenreVex.Import
{
    public partial class LastHandsProvider : ILastHandsProvider
    {
        /// <summary>
        /// Every access to this dictionary inside this class happens under a lock on it.
        /// </summary>
        public Dictionary<long, LastHandProxy> LastHands;

        /// <summary>
        /// метод выдает последние раздачи игрока (где он VPIPнул)
        /// </summary>
        public IEnumerable<Hand> GetLastHands(NicknameRoom player, int limit = int.MaxValue)
        {
            // ToList copies the matching hands while the lock is held. The copy is then ordered by
            // descending GameNumber before limit is applied.
            lock (LastHands)
                return LastHands.Values.Where(x => x.Hand.Room == player.Room && x.VpipedPlayers.Contains(player.Nickname)).Select(x => x.Hand).ToList().SortBy(x => -x.GameNumber).Take(limit);
        }

        public IEnumerable<Hand> GetLastHandsKnownCards(NicknameRoom player, int limit = int.MaxValue)
        {
            // No limit is passed to GetLastHands, so hands without known cards are filtered out
            // before limit is applied. The nested lock on the same object is re-entrant.
            lock (LastHands)
                return GetLastHands(player, int.MaxValue).Where(x => x.GetPlayer(player.Nickname).IsCardsKnown).Take(limit);
        }

        private void TryAddLastHand(Hand hand)
        {
            if (hand == null)
                return;

            if (AutoImportWorker.IsStarted && hand.HasHero)
            {
                lock (LastHands)
                {
                    // When a game number is already present, the first stored hand is kept and the
                    // new one is ignored.
                    if (!LastHands.ContainsKey(hand.GameNumber))
                        LastHands.Add(hand.GameNumber, new LastHandProxy { Hand = hand, VpipedPlayers = hand.Players.Where(x => x.DidVpip).Select(x => x.Nickname).ToHashSet() });
                }
            }
        }
    }

    public class LastHandProxy
    {
        public Hand Hand;
        public HashSet<string> VpipedPlayers;
    }


    public class LastHandsProviderDebug : ILastHandsProvider
    {
        public IEnumerable<Hand> GetLastHands(NicknameRoom player, int limit = int.MaxValue)
        {
            // The player argument is ignored. Hands are read from the file in file order, up to
            // limit.
            return HandsFromFilesProvider.GetHandsFromFile(Environment.CurrentDirectory + "\\lastHands.txt").Take(limit).Select(x => x);
        }

        public IEnumerable<Hand> GetLastHandsKnownCards(NicknameRoom player, int limit = int.MaxValue)
        {
            return this.GetLastHands(player, limit);
        }
    }
}
