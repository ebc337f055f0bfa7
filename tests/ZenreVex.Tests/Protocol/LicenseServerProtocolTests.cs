using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ClientServerCommon;
using Common;
using Gurock.SmartInspect;
using LicenseServerStandIn;
using Xunit;

namespace ZenreVex.Tests.Protocol
{
	/// <summary>ClientServerCommon's client against the licence server stand-in, started on a free loopback port.</summary>
	public class LicenseServerProtocolTests : IDisposable
	{
		private readonly string _folder = Directory.CreateTempSubdirectory("standin").FullName;
		private readonly LicenseServer _server;

		public LicenseServerProtocolTests()
		{
			File.WriteAllText(Path.Combine(_folder, "standin.json"),
				"{ \"VersionInfo\": { \"CurrentVersion\": \"7.1.2.3\", \"IsRequired\": true } }");
			_server = new LicenseServer(0, 0, _folder);
			_server.Start();
		}

		public void Dispose()
		{
			_server.Dispose();
			Directory.Delete(_folder, true);
		}

		/// <summary>The program's client of the licence server at 127.0.0.1:<paramref name="port"/>.</summary>
		internal static EncryptedMessageSender Sender(int port)
		{
			return new EncryptedMessageSender(new MessageSenderClient("127.0.0.1", port, 10000),
				new Session(new SmartInspect("ZenreVex.Tests"), "Network"),
				new ClientPacketHeader("fingerprint", null, null, "host", new List<string>()), null);
		}

		[Fact]
		public void KeyExchangeThenVersionInfoFromServerSettings()
		{
			var sender = Sender(_server.Port);

			Assert.True(sender.RequestKey());
			VersionInfo info = sender.Request(new VersionInfoRequest { CurrentClientVersion = "1.0.0.0" });

			Assert.Equal("7.1.2.3", info.CurrentVersion);
			Assert.True(info.IsRequired);
		}

		[Fact]
		public void KeyRequestToPortWithoutServerFails()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();

			Assert.False(Sender(port).RequestKey());
		}

		private class DownloadObserver : IDownloadProgressObserver
		{
			public bool Completed;
			public void OnDownloadStarted() { }
			public void OnDownloadSizeKnown(int bytesToDownloadCount) { }
			public void OnBytesReceived(int bytesCount) { }
			public void OnDownloadCompleted() { Completed = true; }
		}

		[Fact]
		public async Task UpdateCutShortByTheServerIsNotDownloaded()
		{
			// a file port that announces 100 bytes of update.zip, sends 10 and closes
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Task serve = Task.Run(() =>
			{
				using (var client = listener.AcceptTcpClient())
				using (var stream = client.GetStream())
				{
					stream.ReadExactly(new byte[stream.ReadLengthPrefix()]);
					stream.Write(BitConverter.GetBytes(100), 0, 4);
					stream.Write(new byte[10], 0, 10);
				}
			});
			ServerInfo serverInfo = ServersProvider._serverInfo;
			string currentDirectory = Environment.CurrentDirectory;
			ServersProvider.ServerInfo = ServerInfo.Parse("127.0.0.1 0 " + ((IPEndPoint) listener.LocalEndpoint).Port);
			Workflow.RegisterInstance(Sender(_server.Port));
			Environment.CurrentDirectory = _folder;
			var observer = new DownloadObserver();
			try
			{
				await Assert.ThrowsAsync<EndOfStreamException>(() => UpdateHelper.DownloadUpdateAsync(observer));
				Assert.False(observer.Completed);
			}
			finally
			{
				Environment.CurrentDirectory = currentDirectory;
				ServersProvider.ServerInfo = serverInfo;
				listener.Stop();
			}
			await serve;
		}
	}
}
