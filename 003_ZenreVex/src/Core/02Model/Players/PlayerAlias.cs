/*
 * Names a group of room nicknames under one alias, serialized with protobuf, exposing its members
 * through IPlayersProvider and comparing aliases by Id alone.
 */
using System;
using System.Collections.Generic;
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.Model
{
	[ProtoContract]
	public partial class PlayerAlias : MultiEntity, IPlayersProvider, IEquatable<PlayerAlias>
	{
		[ProtoMember(1)] public List<NicknameRoom> Players;

		public bool Equals(PlayerAlias other)
		{
			return other.Id == Id;
		}

		public bool Contains(NicknameRoom player)
		{
			return Players.Contains(player);
		}

		public override string ToString()
		{
			// A single-player alias shows only its name; with three players it gives "Name (3)".
			return Players.Count == 1 ? Name : $"{Name} ({Players.Count})";
		}

		public IEnumerable<NicknameRoom> GetPlayers()
		{
			return Players;
		}
	}
}
