/*
 * Hybrid encryption wrapper for any protobuf-serializable object. Encrypt creates a fresh Rijndael
 * key, RSA-encrypts that key into Key, and symmetrically encrypts the serialized payload into
 * Data. DecryptData reverses this. Sign and Verify cover Data only. The usual order is Encrypt
 * then Sign on the sender, and Verify then DecryptData on the receiver.
 */
using System;
using System.Security.Cryptography;
using Common;
using ProtoBuf;

namespace ClientServerCommon
{
    [PacketType(PacketTypes.EncryptedCliendPacket)]
    [ProtoContract]
    public class EncryptedPacket
    {

        [ProtoMember(1)]
        public Guid SessionId { get; set; }

        [ProtoMember(2)]
        public byte[] Key { get; set; }

        [ProtoMember(3)]
        public byte[] Data { get; set; }

        [ProtoMember(4)]
        public byte[] Signature { get; set; }

        public EncryptedPacket Sign(RSACryptoServiceProvider privateDecryptor)
        {
            Signature = privateDecryptor.SignData(Data, new SHA1CryptoServiceProvider());
            return this;
        }

        public bool Verify(RSACryptoServiceProvider publicEncryptor)
        {
            return publicEncryptor.VerifyData(Data, new SHA1CryptoServiceProvider(), Signature);
        }

        public object DecryptData(RSACryptoServiceProvider cryptor, byte[] iv)
        {
            if (cryptor == null)
            {
                throw new ArgumentNullException("cryptor");
            }
            // The RSA step (fOAEP false, PKCS#1 v1.5 padding) recovers the per-packet symmetric
            // key. The helper then decrypts Data and reads the type-id-prefixed object back.
            return SymmetricCryptHelper.DecryptAndDeserialize(Data, cryptor.Decrypt(Key, false), iv);
        }

        /// <summary>
        /// Each call gets a new random key from RijndaelManaged, and only its RSA-encrypted form is
        /// sent. The iv is not stored in the packet, so the receiver must pass the same iv.
        /// Signature stays null until Sign is called.
        /// </summary>
        public static EncryptedPacket Encrypt(object data, Guid sessionId, RSACryptoServiceProvider cryptor, byte[] iv)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (iv == null)
            {
                throw new ArgumentNullException("iv");
            }
            using (var aesCryptoServiceProvider = new RijndaelManaged())
            {
                return new EncryptedPacket
                {
                    SessionId = sessionId,
                    Key = cryptor.Encrypt(aesCryptoServiceProvider.Key, false),
                    Data = SymmetricCryptHelper.Encrypt(ProtoHelper.SerializeWithLengthPrefix(data, TypeIdHelper.GetTypeId(data)), aesCryptoServiceProvider.Key, iv)
                };
            }
        }
    }
}
