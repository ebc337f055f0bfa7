/*
 * Awaits a server request and, if it throws, shows a no-connection message and shuts the
 * application down before rethrowing the exception to the caller.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using ClientServerCommon;
using ZenreVex;

namespace ZenreVex.Common
{
    public class NetworkHelper
    {
        public static async Task<TAnswer> RequestOrShutdown<TAnswer>(IRequestClientPacket<TAnswer> packet, EncryptedMessageSender messageSender)
        {
            try
            {
                return await messageSender.RequestAsync(packet).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Waiting here keeps the rethrow from running until the message box is dismissed
                // and shutdown is requested.
                DispatcherHelper.InvokeIfNotSTA(() =>
                {
                    MessageBox.Show("No connection to server");
                    ApplicationHelper.ShutDown();
                }, DispatcherPriority.Normal).Wait();

                throw;
            }
        }
    }
}
