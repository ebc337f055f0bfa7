using Common;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    public partial class ConfigReplayer
    {
        /// <summary>No room has a replayer profile chosen yet (GetReplayerProfile then gives the default one), Play steps an action a second; protobuf fills what was saved.</summary>
        public ConfigReplayer()
        {
            ReplayersForRooms = new SerializableDictionary<Rooms, string>();
            AutoPlayActionIntervalMs = 1000;
        }
    }
}
