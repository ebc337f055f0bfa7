/*
 * Sends packets to Ip:Port over a new TCP connection per call, closing it afterwards. Each packet
 * is protobuf-serialized with its type id, encrypted with _key and _iv, and written with a length
 * prefix. Post only writes. Request also reads a length-prefixed reply and decrypts and
 * deserializes it. RequestAsync runs Request on the thread pool.
 */
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Common;

namespace ClientServerCommon
{
    public partial class MessageSenderClient
    {
        private byte[] _key;
        private byte[] _iv;

        public string Ip { get; set; }

        public int Port { get; set; }

        public int ReceiveTimeOutMs { get; set; }

        public RSACryptoServiceProvider Cryptor { get; set; }

        public void Post(object packet)
        {
            using (var client = new TcpClient(Ip, Port))
            using (var stream = client.GetStream())
            {
                var data = SymmetricCryptHelper.Encrypt(
                    ProtoHelper.SerializeWithLengthPrefix(packet, TypeIdHelper.GetTypeId(packet)), _key, _iv);
                StreamExtensions.WriteWithLengthPrefix((Stream) stream, data);
            }
        }

        public async Task<TAnswer> RequestAsync<TAnswer>(IRequestClientPacket<TAnswer> packet)
        {
            return await Task.Run(() => Request<TAnswer>(packet));
        }

        public T Request<T>(IRequestClientPacket<T> packet)
        {
            // Casts the untyped reply to T, so a reply of another type throws
            // InvalidCastException.
            return (T) Request((object) packet);
        }

        public object Request(object packet)
        {
            // Both the send and receive timeouts take ReceiveTimeOutMs.
            var tcpClient = new TcpClient(Ip, Port);
            tcpClient.SendTimeout = ReceiveTimeOutMs;
            using (var client = tcpClient)
            using (var stream = client.GetStream())
            {
                client.ReceiveTimeout = ReceiveTimeOutMs;
                var data = SymmetricCryptHelper.Encrypt(
                    ProtoHelper.SerializeWithLengthPrefix(packet, TypeIdHelper.GetTypeId(packet)), _key, _iv);
                StreamExtensions.WriteWithLengthPrefix((Stream) stream, data);
                // The prefix gives the size of the encrypted reply, and exactly that length is
                // then read.
                var length = StreamExtensions.ReadLengthPrefix((Stream) stream);
                var answer = StreamExtensions.ReadBytesByChunks((Stream) stream, length, int.MaxValue);
                return SymmetricCryptHelper.DecryptAndDeserialize(answer, _key, _iv);
            }
        }
    }
}
