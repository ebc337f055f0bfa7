/*
 * Chooses a per-room table-title check: PokerStars titles must hold "logged in" and a slash, while
 * other rooms always pass.
 */
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
	public class VerifyTableTitlePs : IVerifyTableTitle
	{
		public bool Verify(string tableTitle)
		{
			// Only the "logged in" test ignores case; "/" is matched as is.
			return (tableTitle.ToLower().Contains("logged in") && tableTitle.Contains("/"));
		}
	}

	public class VerifyTableTitleAlwaysTrue : IVerifyTableTitle
	{
		public bool Verify(string tableTitle)
		{
			return true;
		}
	}

	public class VerifyTableTitleProvider
	{
		public static IVerifyTableTitle Get(Rooms room)
		{
			IVerifyTableTitle verifyTableTitle = null;

			// Each call returns a new instance.
			switch (room)
			{
				case Rooms.PokerStars:
					verifyTableTitle = new VerifyTableTitlePs();
					break;

				default:
					verifyTableTitle = new VerifyTableTitleAlwaysTrue();
					break;
			}

			return verifyTableTitle;
		}
	}
}
