/*
 * Gives the fraction of a tournament prize pool paid to a finishing place. Heads-up and
 * double-or-nothing payouts are computed directly; other cases are looked up in a static per-room
 * table of table-size, place and share rows, and a combination without a row pays nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Poker
{
	public partial class TournamentStructureProvider
	{
		#region Instances

		/// <summary>
		/// Within each room the shares for one table size sum to 1; for example, PokerStars
		/// 9-handed pays 0.5, 0.3 and 0.2 to places 1 to 3. Winamax lists both 9- and 10-handed
		/// rows.
		/// </summary>
		private static Dictionary<Rooms, List<StructureModel>> _roomStructures = new Dictionary<Rooms, List<StructureModel>>()
			{
				{
					Rooms.PokerStars,
					new List<StructureModel>()
						{
							new StructureModel(3, 1, 1d),
							new StructureModel(6, 2, 0.35),
							new StructureModel(6, 1, 0.65),
							new StructureModel(9, 3, 0.5),
							new StructureModel(9, 2, 0.3),
							new StructureModel(9, 1, 0.2)
						}
				},
				{
					Rooms.PartyPoker,
					new List<StructureModel>()
						{
							new StructureModel(3, 1, 1d),
							new StructureModel(6, 2, 0.4),
							new StructureModel(6, 1, 0.6),
							new StructureModel(10, 3, 0.5),
							new StructureModel(10, 2, 0.3),
							new StructureModel(10, 1, 0.2)
						}
				},
				{
					Rooms.Pacific,
					new List<StructureModel>()
						{
							new StructureModel(3, 1, 1d),
							new StructureModel(9, 3, 0.5),
							new StructureModel(9, 2, 0.3),
							new StructureModel(9, 1, 0.2),
							new StructureModel(10, 3, 0.5),
							new StructureModel(10, 2, 0.3),
							new StructureModel(10, 1, 0.2)
						}
				},
				{
					Rooms.IPoker,
					new List<StructureModel>()
						{
							new StructureModel(3, 1, 1d),
							new StructureModel(6, 2, 0.3),
							new StructureModel(6, 1, 0.7),
							new StructureModel(9, 3, 0.5),
							new StructureModel(9, 2, 0.3),
							new StructureModel(9, 1, 0.2)
						}
				},
				{
					Rooms.WinningPokerNetwork,
					new List<StructureModel>()
						{
							new StructureModel(3, 1, 1d),
							new StructureModel(6, 2, 0.35),
							new StructureModel(6, 1, 0.65),
							new StructureModel(9, 3, 0.5),
							new StructureModel(9, 2, 0.3),
							new StructureModel(9, 1, 0.2)
						}
				},
				{
					Rooms.Winamax,
					new List<StructureModel>()
						{
							new StructureModel(3, 1, 1d),
							new StructureModel(5, 2, 0.35),
							new StructureModel(5, 1, 0.65),
							new StructureModel(6, 2, 0.35),
							new StructureModel(6, 1, 0.65),
							new StructureModel(10, 3, 0.5),
							new StructureModel(10, 2, 0.3),
							new StructureModel(10, 1, 0.2),
							new StructureModel(9, 3, 0.5),
							new StructureModel(9, 2, 0.3),
							new StructureModel(9, 1, 0.2)
						}
				}
			};

		private partial class StructureModel
		{
			/// <summary>
			/// Player count the row applies to, matched exactly against the tournament's TableSize.
			/// </summary>
			public readonly int TableSize;
			/// <summary>
			/// Finishing position, 1 for the winner.
			/// </summary>
			public readonly int Place;
			/// <summary>
			/// Share of the prize pool as a fraction between 0 and 1, not a percentage.
			/// </summary>
			public readonly double Percent;
		}

		#endregion Instances

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double GetPrizePercentage(Rooms room, HandTournamentInfo info, int place)
		{
			if (info.TableSize == 2)
				return place == 1 ? 1 : 0;
			
			// Places in the top half, by integer division, each get 2/TableSize: with 10 players
			// places 1 to 5 get 0.2, and with 5 players only places 1 and 2 get 0.4.
			if (info.IsDoubleOrNothing)
			{
				if (place <= info.TableSize / 2)
					return 2d / info.TableSize;
				
				return 0;
			}

			List<StructureModel> roomStructures = _roomStructures.GetValue(room);
			if (roomStructures == null)
				return 0;

			// A place beyond the listed rows, such as 4th at a 9-handed PokerStars table, or an
			// unlisted table size yields 0.
			StructureModel structureModel = roomStructures.FirstOrDefault(x => x.TableSize == info.TableSize && x.Place == place);
			return structureModel?.Percent ?? 0d;
		}
	}
}
