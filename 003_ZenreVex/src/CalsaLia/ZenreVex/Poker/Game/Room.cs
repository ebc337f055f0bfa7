/*
 * Builds lookups over the Rooms enum: lists of recognized rooms, a cached count, a lazily built
 * abbreviation-to-room map, and an ordering with high-priority rooms first and then low-priority
 * rooms sorted by full name. AllSupportedRooms is filled once in the static constructor. The count
 * and the abbreviation map are cached in static fields on first access, with no locking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Poker
{
	public static class RoomsHelper
	{
		static RoomsHelper()
		{
			AllSupportedRooms = ZenreVex.Common.EnumHelper.GetValues<Rooms>().Where(x => x != Rooms.Unrecognized).ToList();
		}

		private static int? _roomsCount;

		public static IEnumerable<Rooms> AllRooms
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ZenreVex.Common.EnumHelper.GetValues<Rooms>().NotEqual(Rooms.Unrecognized);
			}
		}

		public static List<Rooms> AllSupportedRooms;

		public static int RoomsCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Computed once from AllRooms, so Unrecognized is not counted.
				if (_roomsCount == null)
					_roomsCount = AllRooms.Count();

				return _roomsCount.Value;
			}
		}

		private static Dictionary<string, Rooms> AllRoomsAbbrVariants
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (_allRoomsAbbrVariants == null)
					_allRoomsAbbrVariants = ZenreVex.Common.EnumHelper.GetValues<Rooms>().ToDictionary(x => x.ToAbbreviation(), x => x);

				return _allRoomsAbbrVariants;
			}
		}


		private static Dictionary<string, Rooms> _allRoomsAbbrVariants;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Rooms RoomFromAbbreviation(this string abbreviation)
		{
			Rooms result;

			// A null abbreviation makes TryGetValue throw ArgumentNullException before the message
			// below is reached.
			if (AllRoomsAbbrVariants.TryGetValue(abbreviation, out result))
				return result;

			throw new InvalidOperationException($"Room with abbreviation {abbreviation} not found");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsRoomAbbreviation(this string abbreviation)
		{
			if (abbreviation == null)
				return false;

			return AllRoomsAbbrVariants.ContainsKey(abbreviation);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerable<Rooms> RoomsSortedByPriority()
		{
			var roomsWithHighPriority = new List<Rooms>();
			var roomsWithLowPriority = new List<Rooms>();

			// Rooms whose priority is neither High nor Low end up in neither list.
			foreach (var room in ZenreVex.Common.EnumHelper.GetValues<Rooms>().Where(x => x.Priority() == RoomsPriority.High))
			{
				roomsWithHighPriority.Add(room);
			}

			foreach (var room in ZenreVex.Common.EnumHelper.GetValues<Rooms>().Where(x => x.Priority() == RoomsPriority.Low))
			{
				roomsWithLowPriority.Add(room);
			}

			roomsWithLowPriority.SortBy(x => x.FullName());

			// Union yields the high-priority rooms first, then the sorted low-priority ones,
			// dropping any duplicates.
			return roomsWithHighPriority.Union(roomsWithLowPriority);
		}
	}
}
