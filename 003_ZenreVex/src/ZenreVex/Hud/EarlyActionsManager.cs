/*
 * Holds messages that arrive for a game before its StartHand message, keyed by game number, and
 * hands them over when StartHand arrives. Returns true when the message can be handled now and
 * false when it was held back.
 */
using System.Collections.Generic;
using Common;

namespace ZenreVex.Hud
{
	public class EarlyActionsManager
	{
		private static Dictionary<long, List<IDynamicMessageData>> EarlyActionsByGameNumber = new Dictionary<long, List<IDynamicMessageData>>();

		/// <summary>
		/// Game numbers whose StartHand has been seen. Later messages for them pass straight
		/// through, and entries are never removed.
		/// </summary>
		private static HashSet<long> UsedGameNumbers = new HashSet<long>();

		public static bool OnMessageReceived(IDynamicMessageData data, out List<IDynamicMessageData> earlyActions)
		{
			if (data.Type == DynamicMessageTypes.StartHand)
			{
				UsedGameNumbers.Add(data.GameNumber);
				if (EarlyActionsByGameNumber.TryGetValue(data.GameNumber, out earlyActions))
				{
					EarlyActionsByGameNumber.Remove(data.GameNumber);
					return true;
				}
				// When nothing was held for this game, TryGetValue leaves earlyActions null.
				return true;
			}
			earlyActions = null;
			if (UsedGameNumbers.Contains(data.GameNumber))
			{
				return true;
			}
			EarlyActionsByGameNumber.AddOrAddToList(data.GameNumber, data);
			return false;
		}
	}
}
