using System.Collections.Generic;
using ZenreVex.Common;
using ZenreVex.DataModel;

namespace ZenreVex.DataView.Services
{
	public partial class PreflopRangeWeightGroup
	{
		public PreflopRangeWeightGroup(Range toAvgRatioRange)
		{
			_toAvgRatioRange = toAvgRatioRange;
			Cells = new List<PreflopCellHandsCountInfo>();
		}
	}
}
