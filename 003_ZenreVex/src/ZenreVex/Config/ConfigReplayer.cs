/*
 * Holds replayer settings as a lazily loaded singleton saved with protobuf, and picks which
 * replayer profile to use for a poker room. GetReplayerProfile looks up the room's profile
 * directory in ReplayersForRooms and falls back to DefaultProfileRootDir, which the static
 * constructor sets.
 */
using System;
using Common;
using ZenreVex.Poker;
using ZenreVex.Replayer;
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace ZenreVex.Config
{
    [Serializable]
    [ConfigAttribute]
    [ProtoContract]
    [ViewModelAttribute(typeof(ConfigReplayerViewModel))]
    [AutoView]
    public partial class ConfigReplayer : SingleFileObject<ConfigReplayer>
    {
        private static ConfigReplayer singleton;
        /// <summary>
        /// The first read loads the instance and caches it; later reads reuse it.
        /// </summary>
        public static ConfigReplayer I => singleton ?? (singleton = new ConfigReplayer().Load());
        
        [ProtoMember(1, IsRequired = true)]
        public bool ShowOpponentsCards;

        [ProtoMember(2, IsRequired = true)]
        public bool ShowBbsInsteadOfAmounts;
        
        [ProtoMember(3)]
        [AutoView(IsIngored = true)]
        public double MiniReplayerWidth;
        
        [ProtoMember(4)]
        [AutoView(IsIngored = true)]
        public double ReplayerWidth;

        /// <summary>
        /// A const, so it is never serialized. Nothing in this class assigns it to ReplayerWidth.
        /// </summary>
        public const int DefaultReplayerWidth = 700;
        
        [ProtoMember(5)]
        public int AutoPlayActionIntervalMs;

        public static string DefaultProfileRootDir;
        
        [ProtoMember(6)]
        [AutoView(IsIngored = true)]
        public SerializableDictionary<Rooms, string> ReplayersForRooms;

        [ProtoMember(7, IsRequired = true)]
        public bool ShowHerosCards;

        [ProtoMember(8, IsRequired = true)]
        public bool SynscronizeHUDWithRealGame;
        
        [ProtoMember(9, IsRequired = true)]
        public bool ReplayerAlwaysOnTop;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerProfile GetReplayerProfile(Rooms room)
        {
            // For a room with a mapped directory whose profile lookup returns null, the default
            // profile is returned instead. A room with no mapping goes straight to the default
            // profile.
            if (ReplayersForRooms.ContainsKey(room))
            {
                return ReplayerProfileRepository.GetReplayerProfile(ReplayersForRooms[room])
                       ?? ReplayerProfileRepository.GetReplayerProfile(DefaultProfileRootDir);
            }

            return ReplayerProfileRepository.GetReplayerProfile(DefaultProfileRootDir);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ConfigReplayer()
        {
            // Static, so it is shared by all instances and is not saved with the protobuf fields.
            DefaultProfileRootDir = @"\Nova [PS]";
        }
    }
}
