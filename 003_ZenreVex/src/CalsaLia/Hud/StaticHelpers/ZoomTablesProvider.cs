/*
 * Records which window handles belong to zoom tables, learned from parsed hands, so a handle can
 * be queried later. The parse callback and the query share one dictionary, guarded by a lock on
 * it.
 */
using System.Collections.Generic;
using Common;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Hud
{
	public partial class ZoomTablesProvider
	{
		private IFindTable findTable;

		private Dictionary<nint, bool> zoomTablesHwnds = new Dictionary<nint, bool>();

		private void OnHandParsed(Hand hand)
		{
			if (!hand.IsZoom)
				return;

			//Dictionary<nint, bool> accessed from both OnHandParsed event and IsZoomTable
			lock (zoomTablesHwnds)
			{
				// A hand without a handle gets one from the table finder, and it is written back
				// onto the hand. Zero means no window was found.
				if (hand.TableHwnd == 0)
					hand.TableHwnd = findTable.FindTable(hand);

				if (hand.TableHwnd == 0)
					return;

				if (zoomTablesHwnds.ContainsKey(hand.TableHwnd) || !WinApiHelper.IsWindow(hand.TableHwnd))
					return;

				zoomTablesHwnds.Add(hand.TableHwnd, hand.IsZoom);
			}
		}

		public bool? IsZoomTable(nint tableHwnd)
		{
			//Dictionary<nint, bool> accessed from both OnHandParsed event and IsZoomTable
			lock (zoomTablesHwnds)
			{
				// Only zoom hands are ever added, so a known handle yields true. An unknown handle
				// yields null, never false.
				if (zoomTablesHwnds.TryGetValue(tableHwnd, out bool isZoom))
					return isZoom;
				return null;
			}
		}
	}
}
