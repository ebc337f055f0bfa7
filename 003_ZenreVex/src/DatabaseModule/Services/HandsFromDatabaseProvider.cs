/*
 * Loads hands by database id. A list of ids becomes a lazily enumerated, repeatable sequence
 * through a sequential enumerator, and a single id is read with a direct query.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using Npgsql;

namespace ZenreVex.Database
{
	public static class HandsFromDatabaseProvider
	{
		public static IEnumerable<Hand> ToHandsFromDatabase(this IEnumerable<int> handIds, bool processed = true, bool excludeHandsWithError = true)
		{
			// A null or empty id list returns an empty list without touching the database.
			if (handIds == null || !handIds.Any())
				return new List<Hand>();
			var enumerator = new HandsFromDatabaseSequentialEnumerator(handIds);
			return enumerator.ToRepeatableIEnumerable().NotNull();
		}

		public static Hand GetHand(int idInDatabase)
		{
			var query = $"select hh_id, room_id,hh from handhistory WHERE hh_id = {idInDatabase}";
			// FirstOrDefault yields null when no row has this id.
			return query.ExecuteQuery(dr => Hand.FromDatabaseHh(dr[0].ToInt(), (Rooms)dr[1].ToInt(), dr[2].ToString(), null)).FirstOrDefault();
		}
	}
}
