using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Hud
{
	/// <summary>
	/// Receives the side programs' dynamic messages on a named pipe, a line per message: the side program's name
	/// (a <see cref="SideSoftware"/>), a tab, the message. Each message is parsed, held by <see cref="EarlyActionsManager"/>
	/// while its hand's start has not come, and handed on as a numbered <see cref="DynamicMessagesSequence"/>.
	/// PartyPoker's caption sends a hand history instead, its line breaks as char 30: its hand, when the PartyCaption
	/// helper makes one, is handed on with its message numbered in the same count.
	/// </summary>
	public class DynamicMessagesReceiver
	{
		public const string PipeName = "calsalia.dynamic";
		public const char PartyCaptionLineBreak = (char)30;

		private readonly string _pipeName;
		private readonly Action<DynamicMessagesSequence> _handler;
		private readonly IDynamicHandHelper _partyCaption;
		private readonly Action<Hand, int> _partyPokerHandHandler;
		private readonly object _sync = new object();
		private int _indexOverall;

		public DynamicMessagesReceiver(string pipeName, Action<DynamicMessagesSequence> handler, IDynamicHandHelper partyCaption, Action<Hand, int> partyPokerHandHandler)
		{
			_pipeName = pipeName;
			_handler = handler;
			_partyCaption = partyCaption;
			_partyPokerHandHandler = partyPokerHandHandler;
		}

		public void Start()
		{
			new Thread(Listen) { IsBackground = true, Name = "Dynamic messages" }.Start();
		}

		private void Listen()
		{
			while (true)
			{
				var pipe = new NamedPipeServerStream(_pipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances);
				pipe.WaitForConnection();
				Task.Run(() => Read(pipe));
			}
		}

		private void Read(NamedPipeServerStream pipe)
		{
			using (var reader = new StreamReader(pipe))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string[] sideSoftwareAndMessage = line.Split('\t', 2);
					OnMessageReceived(sideSoftwareAndMessage[1], Enum.Parse<SideSoftware>(sideSoftwareAndMessage[0]));
				}
			}
		}

		private void OnMessageReceived(string msg, SideSoftware sideSoftware)
		{
			lock (_sync)
			{
				if (sideSoftware == SideSoftware.PartyCaption)
				{
					msg = msg.Replace(PartyCaptionLineBreak.ToString(), "\r\n");
					Hand hand = _partyCaption.OnReceived(msg);
					if (hand == null)
						return;

					// the table's HUD takes a dynamic hand in the order of its message's index on the table
					var handHistory = new DynamicHandHistoryMessageData { Type = DynamicMessageTypes.HandHistory, GameNumber = hand.GameNumber, TableHwnd = hand.TableHwnd, OriginalMessage = msg };
					hand.DynamicMessage = new DynamicMessagesSequence(handHistory, null, sideSoftware)
					{
						IndexOverall = ++_indexOverall,
						IndexOnTable = DynamicMessagesIndexManager.GetIndexOnTable(hand.TableHwnd)
					};
					_partyPokerHandHandler(hand, _indexOverall);
					return;
				}

				IDynamicMessageData data = DynamicMessageParser.Parse(msg, sideSoftware);
				if (!EarlyActionsManager.OnMessageReceived(data, out List<IDynamicMessageData> earlyActions))
					return;

				_handler(new DynamicMessagesSequence(data, earlyActions, sideSoftware)
				{
					IndexOverall = ++_indexOverall,
					IndexOnTable = DynamicMessagesIndexManager.GetIndexOnTable(data.TableHwnd)
				});
			}
		}
	}
}
