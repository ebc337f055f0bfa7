/*
 * Holds general display settings, serialized with protobuf-net and reached through a lazily loaded
 * shared instance.
 */
using Common;

using ProtoBuf;

namespace ZenreVex.Config
{
    [System.Serializable]
    [ProtoContract, Config,AutoView, ViewModel(typeof(ConfigDataViewGeneralViewModel))]
    public class ConfigDataViewGeneral:SingleFileObject<ConfigDataViewGeneral>
    {
        /// <summary>
        /// Cache for I; filled on first access and reused afterwards.
        /// </summary>
        private static ConfigDataViewGeneral _instance;

        /// <summary>
        /// ProtoMember numbers identify each value in the serialized data, so an existing number
        /// must keep its meaning.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public double MaxValueToDisplayOneDecimal;

        [ProtoMember(3, IsRequired = true)]
        public bool Display99InsteadOf100;

        [ProtoMember(4)]
        public double OppsFontSize;

        [ProtoMember(5)]
        public string OppsForegroundBrush;

        [ProtoMember(6, IsRequired = true)]
        public int MaxOppsToShowOpps;

        [ProtoMember(7)]
        public bool IsOpportunitiesInScopes;

        [ProtoMember(8)]
        public double StatOpacityInCaseOfSmallSample;

        [ProtoMember(9)]
        public int MaxOppsToEnableStatOpacity;
        
        /// <summary>
        /// This is a property, not a field, so reflection over public instance fields does not list
        /// it.
        /// </summary>
        [ProtoMember(10)]
        public double BadgesSize { get; set; }

        public static ConfigDataViewGeneral I
        {
            // The first access creates an instance and calls Load; later accesses return that same
            // object.
            get { return _instance ?? (_instance = new ConfigDataViewGeneral().Load()); }
        }

        public static double BagesSizeStatic
        {
            // Reads through I, so this also triggers the first load.
            get { return I.BadgesSize;  }
        }
    }
}
