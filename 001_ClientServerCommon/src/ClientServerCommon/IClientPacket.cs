namespace ClientServerCommon {

	/// <summary>Defines behavior of each packet which can be sent from client to server.</summary>

	public interface IClientPacket {
		/// <summary>Client packet header.</summary>

		ClientPacketHeader Header { get; set; }
	}
}
