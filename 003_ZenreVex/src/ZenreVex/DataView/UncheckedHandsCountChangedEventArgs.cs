/*
 * Carries a player's unchecked hands count as event data.
 */
using System;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public class UncheckedHandsCountChangedEventArgs: EventArgs
	{
		public int UncheckedHandsCount;
		public NicknameRoom Player;
	}
}
