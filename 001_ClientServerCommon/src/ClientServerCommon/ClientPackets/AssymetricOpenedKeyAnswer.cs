/*
 * Protobuf answer that hands a session id and a key blob to the other side. The key is signed with
 * the sender's RSA private key over SHA-1 and checked by the receiver with the matching public
 * key.
 */
using System.Security.Cryptography;
using ProtoBuf;

namespace ClientServerCommon
{
    [PacketType(PacketTypes.AssymetricOpenedKeyAnswer)]
    [ProtoContract]
    public class AssymetricOpenedKeyAnswer
    {
        [ProtoMember(1)]
        public System.Guid SessionId { get; set; }

        [ProtoMember(2)]
        public byte[] Key { get; set; }

        [ProtoMember(3)]
        public byte[] Signature { get; set; }

        /// <summary>
        /// The signature covers Key alone. Returns the same instance, so it can be chained onto
        /// construction before sending.
        /// </summary>
        public AssymetricOpenedKeyAnswer Sign(RSACryptoServiceProvider privateDecryptor)
        {
            Signature = privateDecryptor.SignData(Key, new SHA1CryptoServiceProvider());
            return this;
        }

        public bool Verify(RSACryptoServiceProvider publicEncryptor)
        {
            return publicEncryptor.VerifyData(Key, new SHA1CryptoServiceProvider(), Signature);
        }
    }
}
