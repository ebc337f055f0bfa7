namespace ClientServerCommon {

	/// <summary>Client tcp connection observer.</summary>

	public interface IConnectionObserver {
		/// <summary>Called when tcp connection gets lost.</summary>

		void OnConnectionLost();

		/// <summary>Called when tcp connection to server is reestablished.</summary>

		void OnReconnected();
	}
}
