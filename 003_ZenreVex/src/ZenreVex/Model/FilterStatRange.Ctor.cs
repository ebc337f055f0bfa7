using ZenreVex.Common;

namespace ZenreVex.Model
{
	public partial class FilterStatRange
	{
		/// <summary>A stat range as the filter editor's Add stat range makes it: no filter yet, the whole 0-100 of a stat.</summary>
		public FilterStatRange()
		{
			Range = Range.ZeroTo100;
		}
	}
}
