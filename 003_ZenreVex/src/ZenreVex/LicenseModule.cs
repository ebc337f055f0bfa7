/*
 * Sets up licensed communication with the configured server. Initialize first registers a
 * fingerprint provider in Workflow. It then builds a MessageSenderClient for the server address
 * and wraps it in an EncryptedMessageSender. Every packet header of that sender carries the
 * fingerprint, the serial key, the machine name and the used pack ids. Finally the sender is
 * registered so other code can resolve it.
 */
namespace ZenreVex
{
    using System;
    using System.Runtime.CompilerServices;
    using Common;
    using ClientServerCommon;
    using Telemetry;
    using Gurock.SmartInspect;
    using ZenreVex.Common;
    using global::Common;

    public class LicenseModule
    {
        #region Private Fields

        /// <summary>
        /// Passed as the third argument to MessageSenderClient in Initialize; nothing in this class
        /// changes it afterwards.
        /// </summary>
        private int _availableMessagesCount = 100000000;

        #endregion

        #region Public Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            // Registered before the Get calls below, which read the provider back from Workflow.
            Workflow.RegisterInstance<IFingerPrintProvider>(new FingerPrintProvider());
            LogSessions.Main.LogString("FingerPrint", Workflow.Get<IFingerPrintProvider>().GetFingerPrint());

            var messageSenderClient = new MessageSenderClient(ServersProvider.ServerInfo.ServerIp, ServersProvider.ServerInfo.Port, _availableMessagesCount);
            // SerialKey is read here, which may trigger the lazy file load in SerialKeyProvider.
            // Being a nullable Guid, its current value is copied into the header, so a key set
            // later does not reach this header through this argument.
            var encryptedMessageSender = new EncryptedMessageSender(messageSenderClient, LogSessions.Network,
                new ClientPacketHeader(Workflow.Get<IFingerPrintProvider>().GetFingerPrint(), SerialKeyProvider.SerialKey, null, Environment.MachineName, PacksProvider.UsedPacksIds), Telemetric.Main);

            // Logs only whether a key exists, never the key itself; null is logged when no key is
            // available.
            LogSessions.Main.LogString("SerialKey", SerialKeyProvider.SerialKey.HasValue ? "<set>" : null);
            LogSessions.Main.LogString("Environment.MachineName", Environment.MachineName);

            // Registered twice so that callers asking for either the concrete type or the
            // interface receive the same instance.
            Workflow.RegisterInstance(encryptedMessageSender);
            Workflow.RegisterInstance<IEncryptedMessageSender>(encryptedMessageSender);
        }

        #endregion
    }
}
