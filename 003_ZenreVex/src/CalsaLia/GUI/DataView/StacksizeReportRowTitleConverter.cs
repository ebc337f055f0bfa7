/*
 * Turns a Range row title into a label ending in "bb"; CanConvert accepts only Range values.
 */
using System;
using ZenreVex.Common;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
	public class StacksizeReportRowTitleConverter : IReportRowTitleConverter
	{
		public string Convert(object rowTitle)
		{
			var title = (Range) rowTitle;
			// Example: Left 10, Right 20 gives "10-20 bb"; an infinite Right gives "10+ bb".
			return string.Format("{0}{1} bb", title.Left,
				!double.IsPositiveInfinity(title.Right) ? "-" + title.Right : "+");
		}

		public bool CanConvert(object rowTitle)
		{
			return rowTitle is Range;
		}
	}
}
