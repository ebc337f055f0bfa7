/*
 * Popup profile settings holding left and right values for vpip, pfr and stack size, a hand count
 * for being a reg, and a per-street map that says whether to consider stack sizes. Each setting is
 * a property over a private field. ConsiderStacksizes reads the map and falls back to true.
 */
using ProtoBuf;
using ZenreVex.Poker;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class PopupProfileOptions
    {
        private double vpipLeft;
        private double vpipRight;
        private double pfrLeft;
        private double pfrRight;
        private int handsToBeReg;
        private int stacksizeLeft;
        private int stacksizeRight;
        private Dictionary<string, bool> dicStreet_ToConsiderStacksizes;
        /// <summary>
        /// Every member is IsRequired, so protobuf-net writes each one even when it holds its
        /// default value.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public double VpipLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.vpipLeft; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.vpipLeft = value; }
        }
        [ProtoMember(2, IsRequired = true)]
        public double VpipRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.vpipRight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.vpipRight = value; }
        }
        [ProtoMember(3, IsRequired = true)]
        public double PfrLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.pfrLeft; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.pfrLeft = value; }
        }
        [ProtoMember(4, IsRequired = true)]
        public double PfrRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.pfrRight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.pfrRight = value; }
        }
        [ProtoMember(5, IsRequired = true)]
        public int HandsToBeReg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.handsToBeReg; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.handsToBeReg = value; }
        }
        /// <summary>
        /// Tags are not in declaration order: StacksizeLeft is 8, StacksizeRight is 6 and the
        /// street map is 7. Stored data is keyed by these numbers, so they must stay the same when
        /// members are moved or renamed.
        /// </summary>
        [ProtoMember(8, IsRequired = true)]
        public int StacksizeLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.stacksizeLeft; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.stacksizeLeft = value; }
        }
        [ProtoMember(6, IsRequired = true)]
        public int StacksizeRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.stacksizeRight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.stacksizeRight = value; }
        }

        [ProtoMember(7, IsRequired = true)]
        public Dictionary<string,bool> DicStreet_ToConsiderStacksizes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.dicStreet_ToConsiderStacksizes; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.dicStreet_ToConsiderStacksizes = value; }
        }

        /// <summary>
        /// Returns true when the map is null or has no entry for streetStr, and the stored value
        /// otherwise; with a map of {"Flop": false}, "Flop" gives false and "Turn" gives true. When
        /// the map is not null, a null streetStr makes ContainsKey throw ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ConsiderStacksizes(string streetStr)
        {
            if (DicStreet_ToConsiderStacksizes == null || DicStreet_ToConsiderStacksizes.ContainsKey(streetStr) == false)
                return true;
            return DicStreet_ToConsiderStacksizes[streetStr];
        }

    }
}
