using ZenreVex.Common;

namespace ZenreVex.Model
{
	public partial class ColorRange
	{
		public ColorRange()
		{
		}

		public ColorRange(double left, double right, string color)
		{
			Range = new Range(left, right);
			Color = color;
		}
	}
}
