/*
 * Decides from preflop-stat thresholds, serialized with protobuf, whether a player counts as a
 * regular. A large enough hand count alone returns true. Otherwise every stat range must match and
 * a smaller hand minimum must be met.
 */
using System;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public partial class FishRegOption
    {
        [ProtoMember(1)]
        public Common.Range VpipRange;
        [ProtoMember(2)]
        public Common.Range PfrRange;
        [ProtoMember(3)]
        public Common.Range VpipPfrDifference;
        [ProtoMember(4)]
        public Common.Range LimpRange;
        [ProtoMember(5)]
        public int MinHandsCount;
        [ProtoMember(6)]
        public int MinHandsCountToBeReg;

        public bool IsReg(DataModel.BaseStats stats)
        {
            // With Default, any player at 20000 hands or more is a regular whatever their stats.
            if (stats.Hands >= MinHandsCount)
                return true;

            // For example, Vpip 28 and Pfr 18 give a difference of 10, outside Default's 0–8, so
            // this returns false.
            if (!VpipRange.Contains(stats.Vpip) || 
                !PfrRange.Contains(stats.Pfr) || 
                !LimpRange.Contains(stats.Limp) || 
                !VpipPfrDifference.Contains(stats.Vpip - stats.Pfr))
                return false;

            return stats.Hands >= MinHandsCountToBeReg;
        }

        public static FishRegOption Default => new FishRegOption { MinHandsCountToBeReg = 1, VpipRange = new Common.Range(0,30), PfrRange = new Common.Range(0,25), VpipPfrDifference = new Common.Range(0,8), LimpRange = new Common.Range(0,2), MinHandsCount = 20000};
    }
}
