/*
 * Plain per-cell description of a postflop diagram entry: relative size and horizontal start, the
 * filter group it shows, hand-count text, colours as strings, orientation and an optional percent
 * indicator. The class only carries values and contains no logic.
 */
using ZenreVex.Model;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
	public partial class PostflopDiagramCellRenderData
	{
		public double RelativeWidth;
		public double RelativeHeight;
		public double RelativeStartPointX;
		public int FilterGroupId;
		public FilterGroup FilterGroup;
		public int HandsCount;
		public bool ShowHandsCount;
		public double HandsCountFontSize;
		public string HandsCountForeground;
		public string Background;
		public bool IsVertical;
		public bool IndicatorsHasEqualSizes;
		
		//For indicators
		public bool ShowPercents;
		public int Percents;
	}
}
