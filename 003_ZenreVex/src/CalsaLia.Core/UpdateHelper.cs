/*
 * Downloads the latest update archive over a raw TCP connection, then launches the installer and
 * shuts the application down. DownloadAndUpdate drives DownloadUpdateAsync, which sends a
 * length-prefixed request, reads the announced size, and streams exactly that many bytes to
 * update.zip while reporting progress to the observer. Exceptions are shown in a dialog instead of
 * propagating.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using ClientServerCommon;
using Common;

namespace ZenreVex
{
	public class UpdateHelper
	{
		public static async Task DownloadUpdateAsync(IDownloadProgressObserver observer)
		{
			observer.OnDownloadStarted();
			using (var client = new TcpClient(ServersProvider.ServerInfo.ServerIp, ServersProvider.ServerInfo.FileRequestPort))
			using (var stream = client.GetStream())
			{
				var bytes = ProtoHelper.SerializeWithLengthPrefix(new LastUpdateFileRequest
				{
					Header = Workflow.Get<EncryptedMessageSender>().Header
				}, TypeIdHelper.GetTypeId(new LastUpdateFileRequest()));
				await Task.Factory.StartNew(() => stream.WriteWithLengthPrefix(bytes));

				// The reply begins with the total payload size, which bounds the copy loop and is
				// reported before any data arrives.
				int totalBytes = await Task.Factory.StartNew(() => stream.ReadLengthPrefix());
				observer.OnDownloadSizeKnown(totalBytes);

				byte[] buffer = new byte[1024];

				int length;
				int read = 0;

				using (var fs = File.Create("update.zip"))
				{
					// Each read is capped at the bytes still expected so nothing past the payload
					// is consumed; for 2500 bytes the reads ask for 1024, 1024, then 452. A
					// zero-length read means the peer closed and ends the loop early.
					while (read < totalBytes && (length = await stream.ReadAsync(buffer, 0, Math.Min(totalBytes - read, buffer.Length))) > 0)
					{
						fs.Write(buffer, 0, length);
						read += length;
						observer.OnBytesReceived(length);
					}
				}

				if (read < totalBytes)
					throw new EndOfStreamException("Connection closed before the whole update was received.");

				observer.OnDownloadCompleted();
			}
		}

		public static async Task DownloadAndUpdate(IDownloadProgressObserver observer)
		{
			try
			{
				await DownloadUpdateAsync(observer);
				FileHelper.CreateIfNotExists("updaterequested");
				Process.Start("installupdate.exe");
				ZenreVex.Common.ApplicationHelper.ShutDown();
			}
			catch (AggregateException e)
			{
				// Only the first inner exception is shown, and an empty aggregate shows nothing.
				if (e.InnerExceptions.Count > 0)
				{
					Workflow.Get<IMessageDialogService>().ShowOkDialog(e.InnerExceptions[0].ToString());
				}
			}
			catch (Exception e)
			{
				Workflow.Get<IMessageDialogService>().ShowOkDialog(e.ToString());
			}
		}
	}
}
