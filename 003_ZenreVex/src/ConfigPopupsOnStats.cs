using System;
using System.Runtime.CompilerServices;
using Common;
using ProtoBuf;
namespace ZenreVex.DataView
{
    [ProtoContract]
    [Serializable]
    public class ConfigPopupsOnStats : SingleFileObject<ConfigPopupsOnStats>
    {
        public static ConfigPopupsOnStats I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This works like the other config singletons: the first access creates the
                // instance and calls Load, and later accesses return the cached object.
                return ConfigPopupsOnStats.configPopupsOnStats ?? (ConfigPopupsOnStats.configPopupsOnStats = new ConfigPopupsOnStats().Load());
            }
        }

        /// <summary>
        /// With IsRequired set, protobuf-net writes the flag even when it is false. Members 4 and 5
        /// omit it, so a false value for either is left out of the output, and the property falls
        /// back to the field's default of false when read back.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public bool IsDescriptionVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isDescriptionVisible;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isDescriptionVisible = value;
            }
        }

        [ProtoMember(2, IsRequired = true)]
        public bool IsPostflopDiagramExpanded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isPostflopDiagramExpanded;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isPostflopDiagramExpanded = value;
            }
        }

        [ProtoMember(3, IsRequired = true)]
        public bool IsPostflopHandsExpanded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isPostflopHandsExpanded;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isPostflopHandsExpanded = value;
            }
        }

        [ProtoMember(4)]
        public bool IsPreflopActionProfitDetailsExpanded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isPreflopActionProfitDetailsExpanded;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isPreflopActionProfitDetailsExpanded = value;
            }
        }

        [ProtoMember(5)]
        public bool IsPostflopActionProfitDetailsExpanded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isPostflopActionProfitDetailsExpanded;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isPostflopActionProfitDetailsExpanded = value;
            }
        }

        /// <summary>
        /// This is the backing cache for I. It stays null until the first read.
        /// </summary>
        private static ConfigPopupsOnStats configPopupsOnStats;

        private bool isDescriptionVisible;

        private bool isPostflopDiagramExpanded;

        private bool isPostflopHandsExpanded;

        private bool isPreflopActionProfitDetailsExpanded;

        private bool isPostflopActionProfitDetailsExpanded;

        /// <summary>
        /// MinHandsCountToGroup, MaxHandsCountToGroup and HandsPerGroup have no ProtoMember
        /// attribute, so protobuf-net serialization of this contract leaves them out.
        /// </summary>
        public int MinHandsCountToGroup;

        public int MaxHandsCountToGroup;

        public int HandsPerGroup;
    }
}
