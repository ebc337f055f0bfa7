using ZenreVex.Common;

namespace ZenreVex.Model
{
	public partial class ColorRange
	{
		/// <summary>A colour range added in the config's preflop diagram page (its list makes it): its range is edited there.</summary>
		public ColorRange()
		{
			Range = new Range();
		}

		public ColorRange(double left, double right, string color)
		{
			Range = new Range(left, right);
			Color = color;
		}
	}
}
