/*
 * Gives a limit game's small blind from its big blind. Five big blinds, matched within 1E-06, map
 * to fixed small blinds.
 */
using Common;

namespace ZenreVex.ParseAndProcess
{
public class SmallBlindHelper
{
	public static double GetLimitSmallBlind(double bigBlind, ZenreVex.Poker.Rooms room)
	{
		if (bigBlind.IsAlmostEqual(15.0, 1E-06))
		{
			return 10.0;
		}
		if (bigBlind.IsAlmostEqual(5.0, 1E-06))
		{
			return 2.0;
		}
		if (bigBlind.IsAlmostEqual(3.0, 1E-06))
		{
			return 1.0;
		}
		if (bigBlind.IsAlmostEqual(0.05, 1E-06))
		{
			return 0.02;
		}
		if (bigBlind.IsAlmostEqual(0.25, 1E-06))
		{
			return 0.1;
		}
		// Any other big blind is halved, so 0.5 gives 0.25.
		return bigBlind / 2.0;
	}
}
}
