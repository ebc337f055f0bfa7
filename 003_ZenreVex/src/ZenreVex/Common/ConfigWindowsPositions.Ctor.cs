using Common;

namespace ZenreVex.Common
{
    public partial class ConfigWindowsPositions
    {
        /// <summary>No window placement kept yet; protobuf fills what was saved.</summary>
        public ConfigWindowsPositions()
        {
            Placements = new SerializableDictionary<string, string>();
        }
    }
}
