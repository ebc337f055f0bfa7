/*
 * Declares an empty, non-static class with no members.
 */
namespace ZenreVex.Poker
{
	public class PocketCardsExtensions
	{
		
	}
}
