using System.Security.Cryptography;

namespace ClientServerCommon {

	/// <summary>Encrypted communication channel abstraction.</summary>

	public interface IEncryptedMessageSender {
		/// <summary>Viewer(RSA decryptor).</summary>

		RSACryptoServiceProvider Decryptor { get; }

		/// <summary>Encryptor(RSA encryptor).</summary>

		RSACryptoServiceProvider Encryptor { get; }

		/// <summary>Sends request and waits for its response.</summary>
		/// <typeparam name="TAnswer">Type of answer.</typeparam>
		/// <param name="packet">Packet to be sent.</param>
		/// <returns>Answer.</returns>

		TAnswer Request<TAnswer>(IRequestClientPacket<TAnswer> packet);

		/// <summary>Sends request and waits for its response until it will be got.</summary>
		/// <typeparam name="TAnswer">Type of answer.</typeparam>
		/// <param name="packet">Packet to be sent.</param>
		/// <param name="observer">Client's tcp enpoint observer.</param>
		/// <returns>Answer.</returns>

		TAnswer RequestUntilConnected<TAnswer>(IRequestClientPacket<TAnswer> packet, IConnectionObserver observer);

		/// <summary>Sends packet to server.</summary>
		/// <param name="packet">Packet to be sent.</param>

		void Post(IClientPacket packet);
	}
}
