using System.Collections.Generic;
using System.Text;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public partial class HandParseResult
    {
        /// <summary>
        ///     An empty result of a hand history in the format of <paramref name="room"/>
        /// </summary>
        public HandParseResult(Rooms room, StringBuilder hh)
        {
            Room = room;
            HhFormatRoom = room;
            Hh = hh;
            PlayersParseData = new List<PlayerParsedData>();
            StreetsParseData = new List<StreetParsedData>();
        }
    }

    public partial class HandLightParseResult
    {
        public HandLightParseResult()
        {
        }

        public HandLightParseResult(Rooms room, StringBuilder hh)
        {
            Room = room;
            HH = hh;
        }
    }
}
