/*
 * Per-room settings serialized with protobuf, including per-table-size seat preferences.
 */
using Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Config
{
    [ProtoContract]
    public class RoomOptions
    {
        [ProtoMember(1)]
        public ZenreVex.Poker.Rooms Room;
        [ProtoMember(2)]
        public string HeroName;
        [ProtoMember(3)]
        public List<PreferedSeatOption> SeatOptions;
        [ProtoMember(4)]
        public int? CustomTimeZoneShiftHrs;
        public int GetPreferedSeat(int tableSize)
        {
            var option = SeatOptions.FirstOrDefault(x => x.TableSize == tableSize);
            // When no exact size matches, the option with the smallest size difference is used:
            // with sizes 6 and 9, a request for 8 picks 9, since 1 beats 2.
            if (option == null)
                option = SeatOptions.WithMinValue(x => System.Math.Abs(x.TableSize - tableSize));
            return option.PreferedSeat;
        }
    }
}
