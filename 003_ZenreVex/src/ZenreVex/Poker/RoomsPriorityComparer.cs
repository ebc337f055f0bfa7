/*
 * Orders Rooms for sorting: Unrecognized first, then by priority with the natural RoomsPriority
 * order reversed, then by name or enum value within a priority.
 */
namespace ZenreVex.Poker
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	public class RoomsPriorityComparer : IComparer<Rooms>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Compare(Rooms x, Rooms y)
		{
			// Checked before y, so two Unrecognized values still yield -1.
			if (x == Rooms.Unrecognized)
			{
				return -1;
			}
			else if (y == Rooms.Unrecognized)
			{
				return 1;
			}

			var xPriority = x.Priority();
			var yPriority = y.Priority();

			if (xPriority == yPriority)
			{
				if (xPriority != RoomsPriority.Low)
				{
					return -String.Compare(x.FullName(), y.FullName(), StringComparison.Ordinal);
				}
				else
				{
					// Among Low-priority rooms PokerStars sorts last; the others fall back to
					// reversed enum order.
					if (x == Rooms.PokerStars)
						return 1;
					if (y == Rooms.PokerStars)
						return -1;

					return -x.CompareTo(y);
				}
			}
			else
				return -xPriority.CompareTo(yPriority);
		}
	}

}
