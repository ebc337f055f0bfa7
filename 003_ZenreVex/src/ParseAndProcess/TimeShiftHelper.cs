/*
 * Shifts hand times by a whole-hour offset for each room. The offset comes from the room's custom
 * setting, or else from the default, and is cached in _shiftsCache under a lock. The cache is
 * emptied whenever the ConfigRooms singleton changes.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.CompositeEvents;
using ZenreVex.Config;
using ZenreVex.Poker;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.ParseAndProcess
{
public class TimeShiftHelper
{
	public static Dictionary<Rooms, int> _shiftsCache;

	static TimeShiftHelper()
	{
		TimeShiftHelper._shiftsCache = new Dictionary<Rooms, int>();
		((CompositePresentationEvent<ConfigRooms>)Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigRooms>>()).Subscribe(delegate(ConfigRooms x)
		{
			TimeShiftHelper.ClearCache();
		});
	}

	private static void ClearCache()
	{
		lock (TimeShiftHelper._shiftsCache)
		{
			TimeShiftHelper._shiftsCache.Clear();
		}
	}

	public static DateTime GetShifted(DateTime datePlayed, Rooms room)
	{
		lock (TimeShiftHelper._shiftsCache)
		{
			int num = 0;
			// A cached offset is reused until the cache is cleared, so a default is fixed at first
			// use.
			if (TimeShiftHelper._shiftsCache.TryGetValue(room, out num))
			{
				return datePlayed.AddHours((double)num);
			}
			int? customTimeShiftHours = ConfigRooms.I.GetCustomTimeShiftHours(room);
			num = customTimeShiftHours.HasValue ? customTimeShiftHours.GetValueOrDefault() : TimeShiftHelper.GetDefaultTimeShift(room);
			TimeShiftHelper._shiftsCache.Add(room, num);
			return datePlayed.AddHours((double)num);
		}
	}

	public static int GetDefaultTimeShift(Rooms room)
	{
		// Only PokerStars and IPoker take the machine's current UTC offset; UTC+3 gives 3 and
		// other rooms get 0.
		if (room != Rooms.PokerStars && room != Rooms.IPoker)
		{
			return 0;
		}
		TimeSpan utcOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
		return (int)utcOffset.TotalHours.Rounded(0);
	}
}
}
