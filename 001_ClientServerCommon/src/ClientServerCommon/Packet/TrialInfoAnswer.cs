/*
 * Protobuf answer carrying RSA-encrypted trial data and a purchase link.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Common;
using ProtoBuf;

namespace ClientServerCommon
{
	[PacketType(PacketTypes.TrialInfoAnswer)]
	[ProtoContract]
	public class TrialInfoAnswer
	{
		[ProtoMember(1)]
		public byte[] EncryptedTrialInfo;

		[ProtoMember(2)]
		public string PurchaseUrl;

		/// <summary>
		/// Decrypts the bytes with PKCS#1 v1.5 padding (false turns off OAEP), which needs the
		/// private key, then deserializes the plaintext as a TrialInfo.
		/// </summary>
		public TrialInfo TrialInfo(RSACryptoServiceProvider cryptor)
		{
			return ProtoHelper.Deserialize<TrialInfo>(cryptor.Decrypt(EncryptedTrialInfo, false));
		}
	}
}
