using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
	public partial class PlayerAlias
	{
		/// <summary>An alias of no players yet (the config's Add alias, the factory, and protobuf before it reads the players).</summary>
		public PlayerAlias()
		{
			Players = new List<NicknameRoom>();
		}
	}
}
