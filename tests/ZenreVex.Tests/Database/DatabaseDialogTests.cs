using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common;
using Xunit;
using ZenreVex.Database;

namespace ZenreVex.Tests.Database
{
	/// <summary>The database dialog, opened by the config's database pages on the program's own connection
	/// (ConfigDbServer.I.ServerConnection / CustomServerConnection).</summary>
	public class DatabaseDialogTests
	{
		[Fact]
		public void ConnectingToAnotherServerThenCancellingLeavesTheProgramsConnection()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int refusingPort = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			var programs = new ServerConnection { Host = "127.0.0.1", Port = refusingPort, Password = "secret" };

			var dialog = new DatabaseDialogViewModel(programs, "CalsaLia3", DatabaseTypes.TELVAREL3, false, true, null);
			Assert.True(SpinWait.SpinUntil(() => dialog.ServerConnection.ErrorMsg != null, TimeSpan.FromSeconds(30)));

			dialog.ServerConnection.Port = TestDatabase.Server.Port;
			Assert.True(dialog.ServerConnection.TryConnect());
			bool cancelled = false;
			dialog.DialogCanceled += () => cancelled = true;
			dialog.CancelCommand.Execute(null);

			Assert.True(cancelled);
			Assert.Equal(new ServerConnection { Host = "127.0.0.1", Port = refusingPort, Password = "secret" }, programs);
			// had the user chosen OK, the result names the other server, which the pages compare with the program's
			Assert.Equal(TestDatabase.Server.Port, dialog.DialogResult.ServerConnection.Port);
		}
	}
}
