using Gurock.SmartInspect;
using Microsoft.ApplicationInsights;

namespace ClientServerCommon
{
    public partial class EncryptedMessageSender
    {
        /// <summary>AES IV of the encrypted packets, shared with the server.</summary>
        public static readonly byte[] Salt =
        {
            0xC4, 0x29, 0x7E, 0x05, 0x93, 0xDA, 0x61, 0x3F, 0xA8, 0x16, 0xEB, 0x4D, 0x82, 0x37, 0xF0, 0x5C
        };

        public EncryptedMessageSender(MessageSenderClient messageSenderClient, Session session, ClientPacketHeader header,
            TelemetryClient telemetryClient)
        {
            _messageSenderClient = messageSenderClient;
            _session = session;
            _header = header;
            _telemetryClient = telemetryClient;
            _salt = Salt;
        }
    }
}
