using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ClientServerCommon;
using Common;
using LicenseServerStandIn;
using Xunit;
using ZenreVex.Tests.Protocol;
using ZenreVex.Database;
using ZenreVex.DataView;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Tests.Start
{
	/// <summary>The licence path of the start: the answers the Loader asks the licence server stand-in for go into
	/// LicenseProvider, which the program asks about trial, subscription and packs.</summary>
	public class LicenseProviderTests : IDisposable
	{
		private readonly string _folder = Directory.CreateTempSubdirectory("standin").FullName;
		private readonly LicenseServer _server;

		public LicenseProviderTests()
		{
			_server = new LicenseServer(0, 0, _folder);
			_server.Start();
		}

		public void Dispose()
		{
			_server.Dispose();
			Directory.Delete(_folder, true);
			LicenseProvider.TrialInfoAnswer = null;
			LicenseProvider.LicenseInfoAnswer = null;
			LicenseProvider.Decryptor = null;
			Workflow.RegisterInstance<IEncryptedMessageSender>(null);
		}

		/// <summary>A PokerStars cash hand of the game and blinds given: the blinds fold to the big blind.</summary>
		private static Hand CashHand(string game, string sb, string bb)
		{
			return Hand.FromHandHistoryOrThrow(string.Join("\n",
				$"PokerStars Hand #200000000001:  {game} (${sb}/${bb} USD) - 2020/01/15 12:30:00 ET",
				"Table 'Alpha II' 6-max Seat #1 is the button",
				"Seat 1: Alice ($50 in chips)",
				"Seat 2: Bob ($50 in chips)",
				"Seat 3: Carol ($50 in chips)",
				$"Bob: posts small blind ${sb}",
				$"Carol: posts big blind ${bb}",
				"*** HOLE CARDS ***",
				"Alice: folds",
				"Bob: folds",
				$"Uncalled bet (${sb}) returned to Carol",
				$"Carol collected ${sb} from pot",
				"*** SUMMARY ***",
				$"Total pot ${sb} | Rake $0",
				"Seat 1: Alice (button) folded before Flop (didn't bet)",
				"Seat 2: Bob (small blind) folded before Flop",
				$"Seat 3: Carol (big blind) collected (${sb})"), null, new RegHelper_EveryoneFish());
		}

		[Fact]
		public async Task StandInAnswersLeaveNoTrialNoSubscriptionAndNoPack()
		{
			var sender = LicenseServerProtocolTests.Sender(_server.Port);
			await sender.RequestKeyUntilConnectedAsync(null);

			// as Loader.LoadAsync does, without and with a serial key
			LicenseProvider.TrialInfoAnswer = await sender.RequestUntilConnectedAsync(new TrialInfoRequest(), null);
			LicenseProvider.LicenseInfoAnswer = await sender.RequestUntilConnectedAsync(new LicenseInfoRequest(), null);
			LicenseProvider.Decryptor = sender.Decryptor;

			Assert.False(LicenseProvider.TrialInfoAnswer.TrialInfo(LicenseProvider.Decryptor).IsActive);
			Assert.False(LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).IsActive);
			// what the navigation menu asks before it opens range research (its window needs WPF, so not run here)
			Assert.False(LicenseProvider.LicenseInfoAnswer.SubscriptionInfo(LicenseProvider.Decryptor).IsRangeResearchEnabled);
			Assert.False(LicenseProvider.IsPackPurchased("pack"));

			// the import builds no statistics of a hand outside the free limits
			Workflow.RegisterInstance<IEncryptedMessageSender>(sender);
			var psdCache = new PsdCache();
			new BuildStatsHelper(psdCache, null).HandleHand(CashHand("Hold'em No Limit", "0.25", "0.50"));
			Assert.True(psdCache.IsEmpty);
		}

		/// <summary>With no licence only hands within the free limits count; an inactive trial or a subscription past
		/// its end doesn't widen them.</summary>
		[Theory]
		[InlineData("Hold'em No Limit", "0.10", "0.25", true)]
		[InlineData("Hold'em No Limit", "0.25", "0.50", false)]
		[InlineData("Hold'em Limit", "1", "2", true)]
		[InlineData("Hold'em Limit", "2", "4", false)]
		public void WithoutLicenceOnlyHandsWithinTheFreeLimitsHit(string game, string sb, string bb, bool hits)
		{
			Hand hand = CashHand(game, sb, bb);
			var ended = new SubscriptionInfo { IsActive = true, DateEnds = DateTime.Now.AddDays(-1), NlCashMaxBb = int.MaxValue, LimCashMaxBb = int.MaxValue };

			Assert.Equal(hits, LicenseProvider.Hits(hand, null, null));
			Assert.Equal(hits, LicenseProvider.Hits(hand, new TrialInfo { DateEnds = DateTime.Now.AddDays(5) }, ended));
		}

		[Fact]
		public void OnlyPurchasedAndRunningSubscribedPacksArePurchased()
		{
			LicenseProvider.LicenseInfoAnswer = new LicenseInfoAnswer
			{
				PurchasedPacksSerialized = ProtoHelper.SerializeToBytes(new PurchasedPacksInfo(
					new List<string> { "bought" },
					new List<SubscribedPackInfo>
					{
						new SubscribedPackInfo { PackId = "running", DateExpired = DateTime.Now.AddDays(3) },
						new SubscribedPackInfo { PackId = "expired", DateExpired = DateTime.Now.AddDays(-3) }
					}))
			};

			Assert.True(LicenseProvider.IsPackPurchased("bought"));
			Assert.True(LicenseProvider.IsPackPurchased("running"));
			Assert.False(LicenseProvider.IsPackPurchased("expired"));
		}
	}
}
