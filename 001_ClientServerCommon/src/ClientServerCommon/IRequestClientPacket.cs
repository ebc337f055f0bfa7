namespace ClientServerCommon {

	/// <summary>A client packet that the server answers with a <typeparamref name="TAnswer"/>.</summary>
	/// <typeparam name="TAnswer">Type of answer.</typeparam>

	public interface IRequestClientPacket<TAnswer> : IClientPacket {
	}
}
