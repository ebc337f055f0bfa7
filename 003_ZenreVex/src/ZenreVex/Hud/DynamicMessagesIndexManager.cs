/*
 * Counts messages per table: each GetIndexOnTable call for a TableHwnd returns the next number for
 * that table, starting at 1.
 */
using System.Collections.Generic;

namespace ZenreVex.Hud
{
	public class DynamicMessagesIndexManager
	{
		/// <summary>
		/// Static, so the counts are shared by all instances and kept for the life of the process,
		/// since nothing here removes an entry.
		/// </summary>
		private static readonly Dictionary<nint, int> IndexOnTableByTableHwnd = new Dictionary<nint, int>();

		public DynamicMessagesIndexManager()
		{
		}

		public static int GetIndexOnTable(nint tableHwnd)
		{
			// Example: the first call for a handle stores and returns 1, and the next call for it
			// returns 2.
			if (!IndexOnTableByTableHwnd.ContainsKey(tableHwnd))
			{
				IndexOnTableByTableHwnd.Add(tableHwnd, 1);
				return 1;
			}
			IndexOnTableByTableHwnd[tableHwnd]++;
			return IndexOnTableByTableHwnd[tableHwnd];
		}
	}
}
