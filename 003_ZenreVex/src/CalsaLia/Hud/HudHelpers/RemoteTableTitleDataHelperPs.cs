/*
 * Fetches table title data from a remote server through the encrypted message sender, which blocks
 * until connected. It caches the result under a lock, so concurrent callers wait instead of
 * sending duplicate requests. One class caches a result per title; the other keeps a single shared
 * result.
 */
using ClientServerCommon;
using Common;
using System.Collections.Generic;

namespace ZenreVex.Hud
{
	public class RemoteTableTitleDataHelperPs : ITableTitleDataHelper
	{
		private Dictionary<string, TableTitleData> titleHistory;
		private object LockObject;

		public TableTitleData GetData(string tableTitle)
		{
			lock (LockObject)
			{
				// On a miss, one request is sent for this title and its result is stored, so later
				// calls with the same title reuse it.
				if (!titleHistory.TryGetValue(tableTitle, out var result))
				{
					result = Workflow.Get<IEncryptedMessageSender>().RequestUntilConnected(
						new TableTitleDataRequest() { RoomId = 10, TableTitle = tableTitle },
						new RemoteTableTitleDataConnectionLostObserver(tableTitle)
					);

					titleHistory.Add(tableTitle, result);
				}

				return result;
			}
		}
	}

	/// <summary>
	/// Singleton
	/// </summary>
	public class RemoteTitleHelperPSSingle : ITableTitleDataHelper
	{
		private readonly object LockObject = new object();
		private TableTitleData tableTitleData;

		public TableTitleData GetData(string tableTitle)
		{
			lock (LockObject)
			{
				// Only the first call sends a request. Its result is then returned for every later
				// call, whatever tableTitle is passed.
				if (tableTitleData == null)
					tableTitleData = Workflow.Get<IEncryptedMessageSender>().RequestUntilConnected(
						new TableTitleDataRequest() { RoomId = 10, TableTitle = tableTitle }, //10 = pokerstars
						new RemoteTableTitleDataConnectionLostObserver(tableTitle)
					);

				return tableTitleData;
			}
		}
	}
}
