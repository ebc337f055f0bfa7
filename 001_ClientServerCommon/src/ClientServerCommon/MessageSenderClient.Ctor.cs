namespace ClientServerCommon
{
    public partial class MessageSenderClient
    {
        /// <summary>AES key of the transport layer, shared with the server.</summary>
        public static readonly byte[] TransportKey =
        {
            0x5A, 0x3C, 0x91, 0x0E, 0xB7, 0x44, 0x2D, 0xF8, 0x63, 0x1A, 0xCE, 0x79, 0x08, 0xE5, 0x52, 0x9F,
            0x36, 0xD1, 0x7B, 0x04, 0xAA, 0x6F, 0x93, 0x2E, 0xC0, 0x18, 0x85, 0x4B, 0xF2, 0x67, 0x3D, 0xB9
        };

        /// <summary>AES IV of the transport layer, shared with the server.</summary>
        public static readonly byte[] TransportIV =
        {
            0x1F, 0x8A, 0x47, 0xD3, 0x6C, 0x02, 0xB5, 0x99, 0xE4, 0x3B, 0x70, 0x2A, 0xCD, 0x58, 0x0F, 0x86
        };

        public MessageSenderClient(string ip, int port, int receiveTimeoutMs)
        {
            Ip = ip;
            Port = port;
            ReceiveTimeOutMs = receiveTimeoutMs;
            _key = TransportKey;
            _iv = TransportIV;
        }
    }
}
