using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    [Serializable]
    [Config]
    [ViewModel(typeof(ConfigRoomsViewModel))]
    [ProtoBuf.ProtoContract]
    public class ConfigRooms : SingleFileObject<ConfigRooms>, IHasDefault<ConfigRooms>
    {
        #region Singleton implementation

        private static ConfigRooms instance;

        public static ConfigRooms I
        {
            // If Load returns null, instance stays null and the next access tries to load again.
            get { return instance ?? (instance = new ConfigRooms().Load()); }
        }

        #endregion

        [ProtoBuf.ProtoMember(1)]
        public List<RoomOptions> RoomsOptions;

        public override ConfigRooms Load()
        {
            var result = base.Load();
            if (result == null)
                return null;

            var availableRooms = EnumHelper.GetValues<Rooms>().ToList();

            do
            {
                // PokerStars is added only when ConfigRoomsRestrictions.IsAware is false; every
                // other Rooms value, Unrecognized included, gets an entry with the default seats
                // if none is stored.
                foreach (Rooms room in availableRooms.Where(e => e != Rooms.PokerStars || !ConfigRoomsRestrictions.IsAware))
                {
                    // add room if not exists
                    if (!result.RoomsOptions.Any(x => x.Room == room))
                        result.RoomsOptions.Add(new RoomOptions
                        {
                            Room = room,
                            SeatOptions = DefaultPreferedSeats
                        });
                }

                // Drops stored entries whose Room is not among the current Rooms values, so the
                // list matches the enum after loading.
                result.RoomsOptions.Remove(x => !availableRooms.Contains(x.Room));
            } while (false);

            return result;
        }

        public ConfigRooms Default()
        {
            // One entry per Rooms value except Unrecognized; IPoker alone gets its own seat table.
            return new ConfigRooms
                   {
                       RoomsOptions = EnumHelper.GetValues<Rooms>().NotEqual(Rooms.Unrecognized).Select(x => new RoomOptions
                                                                                                             {
                                                                                                                 Room = x,
                                                                                                                 SeatOptions = x == Rooms.IPoker ? IPokerPreferedSeats : DefaultPreferedSeats
                                                                                                             }).ToList()
                   };
        }

        public static List<PreferedSeatOption> DefaultPreferedSeats
        {
            get
            {
                // A new list is built on each get, so callers may change the returned entries
                // without touching other rooms' tables.
                return new List<PreferedSeatOption>
                {
                    new PreferedSeatOption(2, 1), // HU, first seat
                    new PreferedSeatOption(3, 2), // 3max, second seat
                    new PreferedSeatOption(4, 2), // 4max, second seat
                    new PreferedSeatOption(6, 4), // 6max, fourth
                    new PreferedSeatOption(9, 5), // 9max, fifth
                    new PreferedSeatOption(10, 5) // 10max, fifth
                };
            }
        }

        private static List<PreferedSeatOption> IPokerPreferedSeats
        {
            get
            {
                var seats = DefaultPreferedSeats;
                // Changing this entry leaves the default table untouched because
                // DefaultPreferedSeats returned a fresh list; First throws if no 10-seat entry
                // exists.
                seats.First(y => y.TableSize == 10).PreferedSeat = 6; // 10max, sixth
                return seats;
            }
        }

        public int GetPreferedSeat(int tableSize, Rooms room)
        {
            // A room without a stored entry falls back to the default seat table.
            var roomOptions = RoomsOptions.FirstOrDefault(x => x.Room == room) ?? new RoomOptions {SeatOptions = DefaultPreferedSeats};
            return roomOptions.GetPreferedSeat(tableSize);
        }

        public string GetHeroname(Rooms room)
        {
            // Null when the room has no entry or its entry has no hero name.
            var heroName = RoomsOptions.FirstOrDefault(x => x.Room == room)?.HeroName;
            return heroName;
        }

        public int? GetCustomTimeShiftHours(Rooms room)
        {
            return RoomsOptions.FirstOrDefault(x => x.Room == room)?.CustomTimeZoneShiftHrs;
        }
    }
}
