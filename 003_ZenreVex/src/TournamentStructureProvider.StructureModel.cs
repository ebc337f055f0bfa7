namespace ZenreVex.Poker
{
	public partial class TournamentStructureProvider
	{
		private partial class StructureModel
		{
			/// <param name="tableSize">players of a sit and go table</param>
			/// <param name="place">finishing place paid</param>
			/// <param name="percent">part of the prize pool the place wins</param>
			public StructureModel(int tableSize, int place, double percent)
			{
				TableSize = tableSize;
				Place = place;
				Percent = percent;
			}
		}
	}
}
