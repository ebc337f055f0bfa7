/*
 * Protobuf request that carries a key blob plus an RSA/SHA-1 signature of it, and is typed to
 * expect an AssymetricOpenedKeyAnswer.
 */
using System.Security.Cryptography;
using ProtoBuf;

namespace ClientServerCommon
{
    [PacketType(PacketTypes.AssymetricOpenedKeyRequest)]
    [ProtoContract]
    public class AssymetricOpenedKeyRequest : IRequestClientPacket<AssymetricOpenedKeyAnswer>
    {
        [ProtoMember(1)]
        public ClientPacketHeader Header { get; set; }

        /// <summary>
        /// Key and Signature are public fields rather than properties. Protobuf-net still
        /// serializes them by their tags.
        /// </summary>
        [ProtoMember(2)]
        public byte[] Key;

        [ProtoMember(3)]
        public byte[] Signature;

        public AssymetricOpenedKeyRequest Sign(RSACryptoServiceProvider privateDecryptor)
        {
            Signature = privateDecryptor.SignData(Key, new SHA1CryptoServiceProvider());
            return this;
        }

        /// <summary>
        /// Fails when Signature was not made over these exact Key bytes with the private half of
        /// publicEncryptor.
        /// </summary>
        public bool Verify(RSACryptoServiceProvider publicEncryptor)
        {
            return publicEncryptor.VerifyData(Key, new SHA1CryptoServiceProvider(), Signature);
        }
    }
}
