using Common;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    public partial class ConfigReplayer
    {
        /// <summary>No room has a replayer profile chosen yet (GetReplayerProfile then gives the default one); protobuf fills what was saved.</summary>
        public ConfigReplayer()
        {
            ReplayersForRooms = new SerializableDictionary<Rooms, string>();
        }
    }
}
