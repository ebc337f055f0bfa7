using ZenreVex.Config;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Replayer
{
	public partial class ReplayerHandViewModel
	{
		/// <summary>
		/// The hand replayed from its first state, on the replayer profile chosen for the hand's room,
		/// with the given player on the preferred seat.
		/// </summary>
		public ReplayerHandViewModel(Hand hand, string nicknameOnPrefferedSeat, bool isMini)
		{
			Hand = hand;
			NicknameOnPrefferedSeat = nicknameOnPrefferedSeat;
			IsMini = isMini;
			TableSize = hand.TableSize;
			ReplayerProfile = ConfigReplayer.I.GetReplayerProfile(hand.Room);
			TableImage = ReplayerProfile?.TableBitmapSource;
			HandStates = ReplayHandStatesHelper.GetStates(hand, nicknameOnPrefferedSeat);

			CurrentHandStateIndex = 0;
			SetHandState(HandStates[0], false);
		}
	}
}
