/*
 * Estimates Texas hold'em all-in equity and expected pot shares by Monte Carlo sampling. Both
 * methods parse each player's pocket cards into HoldemHand bitmasks and OR them into a mask of
 * dealt cards. They then draw random boards that complete the known board, evaluate every player's
 * hand on each board, and count wins and fractional ties. CalculateAllinEquity returns a
 * percentage per player, in input order. CalculateAllinEv writes AllinEv and WinChance onto the
 * player objects it is given, using a heads-up single-pot shortcut or a general loop over side
 * pots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Poker;
using HoldemHand;

namespace ZenreVex.ParseAndProcess
{
    public class AllinEvHelper
    {
        /// <summary>
        /// Number of boards sampled per calculation and the divisor that turns counts into
        /// fractions, so raising it trades run time for precision.
        /// </summary>
        const int IterationsCount = 20000;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<double> CalculateAllinEquity(List<PocketCards> playerCards, string board)
        {
            // Union of every player's cards, passed as dead cards so that sampled boards never
            // reuse a card already held.
            ulong playedCards = 0;
            List<ulong> handCards = new List<ulong>();

            foreach (PocketCards pocketCards in playerCards)
            {
                var l = HoldemHand.Hand.ParseHand(pocketCards.AbbreviationAhJs);
                playedCards |= l;
                handCards.Add(l);
            }

            // A null board gives a zero mask, so the sampler has no fixed board cards.
            ulong boardHand= (board != null) ? HoldemHand.Hand.ParseHand(board) : 0; //default

            var winCombinations = new double[playerCards.Count];
            var tieCombinations = new double[playerCards.Count];

            // With a ten-character board the loop below stops after one sample, and the result is
            // divided by 1 instead of IterationsCount.
            bool isOnRiver = board?.Length == 10;
            foreach (ulong randomHand in HoldemHand.Hand.RandomHands(boardHand, playedCards, 5, IterationsCount))
            {
                var handValues = handCards.Select(x => HoldemHand.Hand.Evaluate(randomHand | x)).ToList();
                ulong maxHandValue = handValues.Max();

                // Number of players sharing the best hand value on this board.
                var tiersCount = handValues.Count(x => x == maxHandValue);

                for (int i = 0; i < handValues.Count; i++)
                {
                    if (handValues[i] == maxHandValue)
                    {
                        // A sole winner gets a full point and the loop stops. Otherwise each tied
                        // player gets 1/n, so a three-way tie adds 1/3 to each, and the points
                        // from every sample sum to 1.
                        if (tiersCount == 1)
                        {
                            winCombinations[i]++; //1.0 for wins
                            break;
                        }
                        tieCombinations[i] += 1 / (double)tiersCount; //0.5, 0.3 and so on
                    }
                }

                if (isOnRiver)
                {
                    break;
                }

            }

            List<double> result = new List<double>();
            for (int i = 0; i < playerCards.Count; i++)
            {
                // Share as a percentage: 12000 wins plus 1000 tie points over 20000 samples gives
                // (13000 / 20000) * 100 = 65.
                result.Add((tieCombinations[i] + winCombinations[i]) / (double)(isOnRiver ? 1 : IterationsCount) * 100);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<AllinEvPlayerData> CalculateAllinEv(List<AllinEvPlayerData> playerDatas, List<SidePotData> potDatas)
        {
            ulong playedCards = 0;

            foreach (var playerData in playerDatas)
            {
                // The mask is stored on the player object so the side-pot loop can reuse it for
                // every pot.
                playerData.CardsNum = HoldemHand.Hand.ParseHand(playerData.Cards.AbbreviationAhJs);
                playedCards |= playerData.CardsNum;
            }

            // Heads-up with one pot: an equal value counts as a tie for both players, and each tie
            // is weighted 0.5 below.
            if (playerDatas.Count == 2 && potDatas.Count == 1)
            {
                ulong boardHand = potDatas[0].Board != null ? HoldemHand.Hand.ParseHand(potDatas[0].Board) : 0; //default
                var player1Data = playerDatas[0];
                var player2Data = playerDatas[1];

                double player1WinCombinations = 0;
                double player2WinCombinations = 0;
                double player1TieCombinations = 0;
                double player2TieCombinations = 0;

                foreach (ulong randomHand in HoldemHand.Hand.RandomHands(boardHand, playedCards, 5, IterationsCount))
                {
                    uint player1HandValue = HoldemHand.Hand.Evaluate(player1Data.CardsNum | randomHand);
                    uint player2HandValue = HoldemHand.Hand.Evaluate(player2Data.CardsNum | randomHand);

                    if (player1HandValue > player2HandValue)
                    {
                        player1WinCombinations++;
                    }
                    else if (player2HandValue > player1HandValue)
                    {
                        player2WinCombinations++;
                    }
                    else
                    {
                        player1TieCombinations++;
                        player2TieCombinations++;
                    }
                }

                // Expected chips are pot size times share. With a pot of 200, 9000 wins and 2000
                // ties, 200 * (9000 + 1000) / 20000 = 100.
                player1Data.AllinEv = potDatas[0].PotSize * (player1WinCombinations + 0.5 * player1TieCombinations) / IterationsCount;
                player2Data.AllinEv = potDatas[0].PotSize * (player2WinCombinations + 0.5 * player2TieCombinations) / IterationsCount;

                player1Data.WinChance = (player1WinCombinations + 0.5 * player1TieCombinations) / IterationsCount * 100;
                player2Data.WinChance = (player2WinCombinations + 0.5 * player2TieCombinations) / IterationsCount * 100;


                return playerDatas;
            }


            // mainPot is the pot that WithMaxValue selects by pretender count, and only that pot
            // sets WinChance below.
            var mainPot = potDatas.WithMaxValue(x => x.Pretenders.Count); //Need to show ev for whole hand for player, not only for sidepots

            foreach (var potData in potDatas)
            {

                // A pot with a single pretender is uncontested, so its whole size is added to that
                // player's AllinEv without sampling.
                if (potData.Pretenders.Count == 1)
                {
                    playerDatas.First(x => x.Nickname == potData.Pretenders[0]).AllinEv += potData.PotSize; //all in contend is returned to player
                    continue;
                }

                ulong boardHand = potData.Board!=null ? HoldemHand.Hand.ParseHand(potData.Board) : 0;  //default
                // Maps nicknames to player objects. First throws if a pretender's nickname has no
                // matching player. The dead-card mask still includes players who are not in this
                // pot.
                var pretenders = potData.Pretenders.Select(x => playerDatas.First(y => y.Nickname == x)).ToList();

                double[] winCombinations = new double[pretenders.Count];
                double[] tieCombinations = new double[pretenders.Count];

                foreach (ulong randomHand in HoldemHand.Hand.RandomHands(boardHand, playedCards, 5, IterationsCount))
                {
                    var handValues = pretenders.Select(x => HoldemHand.Hand.Evaluate(x.CardsNum | randomHand)).ToList();
                    ulong maxHandValue = handValues.Max();

                    var tiersCount = handValues.Count(x => x == maxHandValue);

                    for (int i = 0; i < handValues.Count; i++)
                    {
                        if (handValues[i] == maxHandValue)
                        {
                            if (tiersCount == 1)
                            {
                                winCombinations[i]++; //1.0 for wins
                                break;
                            }
                            tieCombinations[i] += 1 / (double)tiersCount; //0.5, 0.3 and so on
                        }
                    }

                }

                for (int i = 0; i < pretenders.Count; i++)
                {
                    // AllinEv is accumulated with +=, so a player contesting several pots receives
                    // the sum of each pot's size times their share of it.
                    pretenders[i].AllinEv += (winCombinations[i] + tieCombinations[i]) / IterationsCount * potData.PotSize;
                    if (potData == mainPot) //Only for main show win chance for whole hand
                    {
                        pretenders[i].WinChance = (winCombinations[i] + tieCombinations[i]) / IterationsCount * 100;
                    }
                }
            }

            return playerDatas;
        }
    }
}
