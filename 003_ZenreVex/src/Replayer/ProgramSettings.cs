using Common;
using ProtoBuf;

namespace ZenreVex.Settings
{
    /// <summary>
    /// What the program restores at start: the windows that were open.
    /// </summary>
    [ProtoContract]
    public class ProgramSettings : SingleFileObject<ProgramSettings>
    {
        [ProtoMember(1)]
        public WindowSettings ReplayerWindowSettings = new WindowSettings();

        /// <summary>Start without loading the players' base stats (PlayersBaseStatsRepository.Load does nothing).</summary>
        [ProtoMember(2)]
        public bool DontLoadPlayerBaseStats;
    }
}
