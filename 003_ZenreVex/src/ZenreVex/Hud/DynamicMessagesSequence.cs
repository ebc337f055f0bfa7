/*
 * Groups one leading dynamic message with any early actions held for the same game, and labels the
 * group with indices and a room. The first message alone sets Type, GameNumber and TableHwnd. The
 * constructor leaves IndexOnTable and IndexOverall at zero, so the caller must set them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
	public class DynamicMessagesSequence
	{
		public List<IDynamicMessageData> Messages;

		/// <summary>
		/// The constructor always adds msg first, so First() has an element unless Messages is
		/// later emptied or replaced.
		/// </summary>
		public DynamicMessageTypes Type => Messages.First().Type;

		public int IndexOnTable;

		public int IndexOverall;

		public long GameNumber;
		public IntPtr TableHwnd;
		public SideSoftware SideSoftware;
		public bool IsStarupMessage => Type == DynamicMessageTypes.StartHand;

		public IDynamicMessageData FirstMessage => Messages.First();
		/// <summary>
		/// Null when the first message is not a StartHandMessageData.
		/// </summary>
		public StartHandMessageData StartHandMessage => Messages.First() as StartHandMessageData;

		public Rooms Room;

		public string IndexString => $"#{IndexOverall} (#{IndexOnTable})";

		public bool ContainsEarlyActions => Messages.Count > 1;

		public DynamicMessagesSequence(
			IDynamicMessageData msg,
			List<IDynamicMessageData> earlyActions,
			SideSoftware sideSoftware)
		{
			Messages = new List<IDynamicMessageData>();
			Messages.Add(msg);
			if (earlyActions?.Count > 0)
			{
				Messages.AddRange(earlyActions);
			}
			GameNumber = msg.GameNumber;
			TableHwnd = msg.TableHwnd;
			SideSoftware = sideSoftware;
			Room = SideSoftware.ToRoom();
		}

		public override string ToString()
		{
			// Example: three messages with IndexOverall 5 and IndexOnTable 2 give the first
			// message's text, then " + 3; #5 (#2)".
			return $"{Messages.FirstOrDefault()}{(Messages.Count > 1 ? " + " + Messages.Count : null)}; #{IndexOverall} (#{IndexOnTable})";
		}
	}
}
