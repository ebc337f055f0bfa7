using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public partial class PostflopActionRowViewModel
	{
		public PostflopActionRowViewModel(PostflopActionRows row, bool isSelected)
		{
			Row = row;
			IsSelected = isSelected;
		}
	}
}
