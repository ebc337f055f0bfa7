/*
 * Writes a Hud log message when the server connection drops or comes back during a remote
 * table-title lookup, naming the table title being requested.
 */
using ClientServerCommon;
using ZenreVex.Common;

namespace ZenreVex.Hud
{
	public partial class RemoteTableTitleDataConnectionLostObserver : IConnectionObserver
	{
		private readonly string tableTitle;

		public void OnConnectionLost()
		{
			LogSessions.Hud.LogMessage("Connection lost while " +
			                           $" remote parsing of tableTitleData = {tableTitle}");
		}

		public void OnReconnected()
		{
			LogSessions.Hud.LogMessage($"Reconnected while " +
			                           $" remote parsing of tableTitleData = {tableTitle}");
		}
	}
}
