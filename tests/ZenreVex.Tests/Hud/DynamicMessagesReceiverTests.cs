using System;
using System.Collections.Concurrent;
using SideSoftwareStandIn;
using Xunit;
using ZenreVex.Hud;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Tests.Import;

namespace ZenreVex.Tests.Hud
{
	public class DynamicMessagesReceiverTests
	{
		[Fact]
		public void SideProgramsMessagesAreHandedOnAsNumberedSequencesWithEarlyActionsJoinedToTheirStart()
		{
			var handedOn = new BlockingCollection<DynamicMessagesSequence>();
			string pipeName = "calsalia.test." + Guid.NewGuid().ToString("N");
			new DynamicMessagesReceiver(pipeName, handedOn.Add, null, null).Start();

			long gameNumber = 43001, tableHwnd = 4300;
			using (var side = new SideProgram(pipeName, "StarsHelper"))
			{
				side.Action(gameNumber, "Bob", Act.Raise, 0.06);
				side.StartHand(gameNumber, tableHwnd, 0.01, 0.02, 6, (0, "Ann", 2, 1), (1, "Cid", 1.5, 0), (2, "Bob", 2.5, 2));
				side.Action(gameNumber, "Ann", Act.Call, 0.06);
			}

			Assert.True(handedOn.TryTake(out DynamicMessagesSequence start, 10000));
			Assert.True(handedOn.TryTake(out DynamicMessagesSequence action, 10000));
			Assert.Equal((1, 1), (start.IndexOverall, start.IndexOnTable));
			Assert.Equal((2, 2), (action.IndexOverall, action.IndexOnTable));

			Assert.Equal(DynamicMessageTypes.StartHand, start.Type);
			Assert.Equal((nint)tableHwnd, start.TableHwnd);
			Assert.Equal(new[] { "Ann", "Cid", "Bob" }, start.StartHandMessage.Players.ConvertAll(x => x.Nickname));
			var early = Assert.IsType<ActionMessageData>(start.Messages[1]);
			Assert.Equal(("Bob", ActionTypes.Raise, 0.06), (early.Nickname, early.ActionType, early.BetAmount));

			var call = Assert.IsType<ActionMessageData>(action.FirstMessage);
			Assert.Equal((nint)tableHwnd, action.TableHwnd);
			Assert.Equal(("Ann", ActionTypes.Call, 0.06), (call.Nickname, call.ActionType, call.BetAmount));
		}

		/// <summary>PartyPoker's caption helper as the receiver hands it a message. The program's
		/// DynamicHandHelperPartyCaption logs each message through LogSessions first, whose telemetry reads WPF's
		/// SystemParameters: it runs on Windows only.</summary>
		private class PartyCaption : IDynamicHandHelper
		{
			public readonly Hand Hand = new Hand { TableHwnd = 4400, GameNumber = 1234567890 };
			public string Received;

			public Hand OnReceived(string msg)
			{
				Received = msg;
				return Hand;
			}
		}

		[Fact]
		public void PartyCaptionsHandHistoryGoesWithItsLineBreaksToItsHelperAndItsHandToTheHud()
		{
			var handedOn = new BlockingCollection<(Hand Hand, int Index)>();
			var partyCaption = new PartyCaption();
			string pipeName = "calsalia.test." + Guid.NewGuid().ToString("N");
			new DynamicMessagesReceiver(pipeName, null, partyCaption, (hand, index) => handedOn.Add((hand, index))).Start();

			using (var side = new SideProgram(pipeName, "PartyCaption"))
				side.HandHistory(4400, string.Join("\n", HandParsersTests.PartyPokerHand));

			Assert.True(handedOn.TryTake(out var received, 10000));
			Assert.Equal("HANDLE=1130\r\n" + string.Join("\r\n", HandParsersTests.PartyPokerHand), partyCaption.Received);
			Assert.Equal((partyCaption.Hand, 1), received);
			DynamicMessagesSequence message = received.Hand.DynamicMessage;
			Assert.Equal((DynamicMessageTypes.HandHistory, 1, 1), (message.Type, message.IndexOverall, message.IndexOnTable));
		}
	}
}
