/*
 * Groups report hands by the room recorded on each hand.
 */
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
	public class RoomsReportPolicy : IReportGroupPolicy
	{
		public object GetGroup(ReportHandData reportHandData)
		{
			return reportHandData.Room;
		}
	}
}
