/*
 * Builds one summary record per tournament from imported hands and stores all records in a single
 * blob. Each tournament hand either creates a record from its tournament fields or refines the
 * stored one. The refinements cover the starting stack, the smallest big blind, the highest
 * finishing place and the multi-table flag, after which the record is written back. A lock
 * serializes this read-modify-write.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class TournamentInfoRepository : EntitiesToSingleBlob<TournamentInfo>
    {
        readonly object _lock = new object();
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnHandImported(Hand hand)
        {
            if (!hand.IsTourney) 
                return;

            // Serializes concurrent imports so two hands of one tournament cannot both read the
            // record and overwrite each other's update.
            lock(_lock)
            {
                var info = Get(hand.TournamentInfo.TournamentId);

                if (info == null)
                    info = new TournamentInfo
                    {
                        Id = hand.TournamentInfo.TournamentId,
                        BuyIn = (float)(hand.TournamentInfo.BuyIn + hand.TournamentInfo.Rake),
                        Rake = (float)hand.TournamentInfo.Rake,
                        SpeedType = hand.TournamentInfo.SpeedType,
                        TableSize = hand.TableSize,
                        Room = hand.Room,
                        Currency = hand.TournamentInfo.Currency,
                        HasBounty = hand.TournamentInfo.HasBounty,
                        IsDoubleOrNothing = hand.TournamentInfo.IsDoubleOrNothing,
                        IsOmaha = hand.IsOmaha,
                        IsLimit = hand.IsLimit
                    };
                   
                // Set once, from the smallest per-player stack divided by one plus rebuys, e.g.
                // 3000 with 2 rebuys gives 1000; zero means unset.
                if (info.InitialStacksize == 0 && IsPureCash(hand))
                    info.InitialStacksize = (short) hand.Players.Min(x => x.InitialStacksize/(1 + x.TournamentInfo.RebuysCount));
                
                // Keeps the smallest big blind seen across hands.
                if (info.InitialBbAmount == 0 || (short) hand.BBAmount < info.InitialBbAmount)
                    info.InitialBbAmount = (short) hand.BBAmount;

                info.TotalPlayers = Math.Max(info.TotalPlayers, hand.Players.Max(x => x.TournamentInfo.Place));

                info.DetectIsMtt(hand);

                AddOrUpdate(info);
            }
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsPureCash(Hand a)
        {
            // True when every stack is a multiple of both 100 and the big blind, e.g. 1500 with
            // big blind 20 passes, 1510 fails.
            return !a.Players.Any(x => (int) x.InitialStacksize % 100 != 0 || (int) x.InitialStacksize % (int) a.BBAmount != 0);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        void ResetState(object sender)
        {
            // Clears all stored records and persists the empty state.
            ClearAndSave();
        }
    }
}
