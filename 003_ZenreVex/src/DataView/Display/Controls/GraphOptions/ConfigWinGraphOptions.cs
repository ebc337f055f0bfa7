/*
 * Keeps the win-graph display options for cash and tournament modes in one shared instance, which
 * is loaded on first access. GetOptions and SetOptions pick the field by the isTournament flag.
 */
using Common;
using ProtoBuf;
using System;

namespace ZenreVex.DataView
{
	[Serializable]
	[ProtoContract]
	public partial class ConfigWinGraphOptions : SingleFileObject<ConfigWinGraphOptions>
	{
		private static ConfigWinGraphOptions instance;

		public static ConfigWinGraphOptions I
		{
		    get { return instance ?? (instance = new ConfigWinGraphOptions().Load()); }
		}

		/// <summary>
		/// Tags 1 and 2 identify these fields in the protobuf stream, so changing them stops saved
		/// data from mapping back.
		/// </summary>
		[ProtoMember(1)]
		public WinGraphOptions CashOptions;

		[ProtoMember(2)]
		public WinGraphOptions TournamentOptions;

		public WinGraphOptions GetOptions(bool isTournament)
		{
			return isTournament ? TournamentOptions : CashOptions;
		}

		public ConfigWinGraphOptions SetOptions(WinGraphOptions options, bool isTournament)
		{
			if (isTournament)
				TournamentOptions = options;
			else
				CashOptions = options;
			// Returns the same instance so further calls can chain.
			return this;
		}
	}
}
