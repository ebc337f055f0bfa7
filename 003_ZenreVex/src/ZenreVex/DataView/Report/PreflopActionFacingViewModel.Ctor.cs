using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public partial class PreflopActionFacingViewModel
	{
		public PreflopActionFacingViewModel(PreflopActionFacing action, bool isSelected)
		{
			Action = action;
			IsSelected = isSelected;
		}
	}
}
