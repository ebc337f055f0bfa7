using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ClientServerCommon;
using Common;
using Gurock.SmartInspect;
using LicenseServerStandIn;
using Xunit;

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
		}

		[Fact]
		public async Task StandInAnswersLeaveNoTrialNoSubscriptionAndNoPack()
		{
			var sender = new EncryptedMessageSender(new MessageSenderClient("127.0.0.1", _server.Port, 10000),
				new Session(new SmartInspect("ZenreVex.Tests"), "Network"),
				new ClientPacketHeader("fingerprint", null, null, "host", new List<string>()), null);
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
