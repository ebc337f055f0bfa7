/*
 * Holds a row's saved filter actions. It builds a key from each action type's short abbreviation
 * and counts an empty list as default.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;
using System.Collections.Generic;

namespace ZenreVex.Model
{
	[ProtoContract]
	public partial class ActionRow
	{
		[ProtoMember(1)]
		public List<ActionInFilter> Actions;

		public string GetActionsHash()
		{
			return Actions.AggregateToStr(x => x.Type.ToShortAbr(), null);
		}

		public bool IsDefault()
		{
			return Actions.Count == 0;
		}
	}
}
