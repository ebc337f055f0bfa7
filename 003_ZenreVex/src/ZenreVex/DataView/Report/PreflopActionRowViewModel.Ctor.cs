using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public partial class PreflopActionRowViewModel
	{
		public PreflopActionRowViewModel(PreflopActionRows row, bool isSelected)
		{
			Row = row;
			IsSelected = isSelected;
		}
	}
}
