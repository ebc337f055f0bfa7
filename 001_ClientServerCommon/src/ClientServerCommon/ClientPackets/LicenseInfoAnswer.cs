/*
 * License reply from the server. Subscription info arrives RSA-encrypted and must be decrypted
 * with the client's key before protobuf deserialization. Purchased packs arrive as plain protobuf
 * bytes. The two URL fields are passed through as strings.
 */
using System.Security.Cryptography;
using Common;
using ProtoBuf;

namespace ClientServerCommon
{
    [ProtoContract]
    [PacketType(PacketTypes.LicenseInfoAnswer)]
    public class LicenseInfoAnswer
    {
        [ProtoMember(1)]
        public byte[] SubscriptionInfoEncrypted;

        [ProtoMember(2)]
        public byte[] PurchasedPacksSerialized;

        [ProtoMember(3)]
        public string ExtendSubscriptionUrl;

        [ProtoMember(4)]
        public string ChangeSubscriptionPlanUrl;

        public SubscriptionInfo SubscriptionInfo(RSACryptoServiceProvider cryptor)
        {
            // A single RSA Decrypt call with PKCS#1 v1.5 padding, so SubscriptionInfoEncrypted
            // must fit one RSA block.
            return ProtoHelper.Deserialize<SubscriptionInfo>(cryptor.Decrypt(SubscriptionInfoEncrypted, false));
        }
        public PurchasedPacksInfo PurchasedPacksInfo(RSACryptoServiceProvider cryptor)
        {
            // Deserializes the bytes directly and does not use cryptor.
            return ProtoHelper.Deserialize<PurchasedPacksInfo>(PurchasedPacksSerialized);
        }
    }
}
