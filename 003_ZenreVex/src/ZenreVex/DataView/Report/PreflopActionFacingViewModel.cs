/*
 * Holds one preflop facing-action option, with its selection state and grid cell.
 */
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	public partial class PreflopActionFacingViewModel
	{
		public PreflopActionFacing Action{ get; set; }
		public bool IsSelected { get; set; }
		public int GridRow { get; set; }
		public int GridColumn { get; set; }
	}
}
