using System.Collections.Generic;
using Common;
using ZenreVex.DataView;

namespace ZenreVex.Replayer
{
	public partial class ReplayerHandsCollection
	{
		public ReplayerHandsCollection(List<HandIdViewProps> handIds, List<ReplayerHandListItemViewModel> initialValues = null, SessionAdvanced log = null)
			: base(handIds, initialValues, log)
		{
		}
	}
}
