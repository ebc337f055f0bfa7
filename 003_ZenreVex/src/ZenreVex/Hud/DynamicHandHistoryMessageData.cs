/*
 * A settable data holder implementing IDynamicMessageData for one message, with its game number,
 * TableHwnd and original text.
 */
namespace ZenreVex.Hud
{
	public class DynamicHandHistoryMessageData : IDynamicMessageData
	{
		public DynamicMessageTypes Type { get; set; }

		public long GameNumber { get; set; }

		public nint TableHwnd { get; set; }

		public string OriginalMessage { get; set; }
	}
}
