namespace ZenreVex.Database
{
	public partial class PlayerInListViewModel
	{
		public PlayerInListViewModel(PlayerHandsData handsData, ZenreVex.DataModel.BaseStats baseStats, bool hasNotes)
		{
			Update(handsData, baseStats, hasNotes);
		}
	}
}
