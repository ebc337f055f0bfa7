/*
 * Protobuf-serializable result of a players dialog: an all-heroes flag and one selected player.
 */
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.DataView
{
	[ProtoContract]
	public class ReportsPlayersDialogResult
	{
		[ProtoMember(1)]
		public bool IsAllHeroesSelected;
		[ProtoMember(2)]
		public NicknameRoom SelectedPlayer;
	}
}
