using System.Collections.Generic;
using ZenreVex.Common;

namespace ZenreVex.Model
{
	public partial class HandStrengthCard
	{
		public HandStrengthCard()
		{
			Items = new List<ProtoObject>();
		}
	}
}
