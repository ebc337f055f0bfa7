/*
 * Keeps a map from game number to table window handle, filled from processed dynamic messages, and
 * checks it before falling back to a helper search. Messages whose SideSoftware is FullTiltCaption
 * or PacificCaption are not recorded. Both methods lock the map, so the fallback search also runs
 * under that lock.
 */
using Common;
using ZenreVex.Hud;
using ZenreVex.ParseAndProcess;
using System;

namespace ZenreVex.Import
{
	public partial class FindTableDynamic : IFindTable
	{
		private readonly ExpirableDictionary<long, IntPtr> gameNumberToTableHwnd;

		public void OnDynamicMessagesSequenceProcessed(DynamicHandData msg)
		{
			lock (gameNumberToTableHwnd)
			{
				if(msg.SideSoftware == SideSoftware.FullTiltCaption)
					return;
				if (msg.SideSoftware == SideSoftware.PacificCaption)
					return;
				gameNumberToTableHwnd.Add(msg.GameNumber, msg.TableHwnd);
			}
		}

		public IntPtr FindTable(Hand hand)
		{
			lock (gameNumberToTableHwnd)
			{
				if (gameNumberToTableHwnd.TryGetValue(hand.GameNumber, out var tableHwnd))
				{// fast find by game number
					return tableHwnd;
				}

				return new FindTableHelper().FindTable(hand);
			}
		}
	}
}
