/*
 * Defines numeric packet type codes, a closing reason and a protobuf-serializable pairing of a
 * room id with a nickname.
 */
using System.Security.Cryptography;
using Common;
using ProtoBuf;

namespace ClientServerCommon {
	/// <summary>Packet type enumeration.</summary>

	public enum PacketTypes {
		/// <summary>
		/// Each code is assigned explicitly, so reordering members leaves the integers unchanged.
		/// </summary>
		TrialInfoRequest = 1,
		TrialInfoAnswer = 2,
		EncryptedCliendPacket = 3,
		AssymetricOpenedKeyRequest = 4,
		AssymetricOpenedKeyAnswer = 5,
		LastUpdateFileRequest = 6,
		LicenseInfoRequest = 7,
		LicenseInfoAnswer = 8,
		NotificationAnswer = 9,
		NotificationRequest = 10,
		TableTitleDataRequest = 11,
		TableTitleData = 12,
		VersionInfoRequest = 13,
		VersionInfoAnswer = 14,
		ApplicationClosingPost = 15,
		BetaSerialVerifyRequest = 16,
		BetaSerialVerifyAnswer = 17,
		VerifySerialRequest = 18,
		VerifySerialAnswer = 19,
		SerialNicknameBindRequest = 20,
		SerialNicknameBindAnswer = 21,
		AffiliateTransanctionsRequest = 22,
		AffiliateTransanctionsAnswer = 23,
	}

	/// <summary>Reasons of client application closing at server side.</summary>

	public enum ClosingReasons { SameSerialOnAnotherMachine };

	/// <summary>Structure to store player room and name pair.</summary>

	[ProtoContract]
	public struct BoundPlayer {
		/// <summary>
		/// Protobuf writes these tag numbers, 1 and 2, into serialized data, so renumbering them
		/// would stop existing data from mapping back to these fields.
		/// </summary>
		[ProtoMember( 1 )]
		public int RoomId;

		[ProtoMember( 2 )]
		public string Nickname;
	}
}
