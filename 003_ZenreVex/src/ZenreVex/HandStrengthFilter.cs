/*
 * Stores a hand-strength filter as a preflop range mask plus a card of board conditions,
 * serialized with protobuf. On deserialization the mask is cleared first, then the full-range flag
 * is recomputed from whatever was read.
 */
using System;
using System.Linq;
using Common;
using ZenreVex.FilterEditor;
using ProtoBuf;

namespace ZenreVex.Model
{
	[ProtoContract]
	public partial class HandStrengthFilter
	{
		#region default

		[ProtoMember(3)] public HandStrengthCard Card;
		[ProtoMember(1)] public bool[] PreflopRange { get; set; }
		[ProtoMember(2)] public bool IsFullPreflopRange { get; set; }
		#endregion

		#region default serialize methods

		[ProtoBeforeDeserialization]
		public void OnDes()
		{
			// A range absent from the stream stays null, which AfterDes counts as the full range.
			PreflopRange = null;
		}

		[ProtoAfterDeserialization]
		public void AfterDes()
		{
			// For example, [true,true] is full, while [true,false] is not.
			IsFullPreflopRange = PreflopRange == null || !PreflopRange.Contains(false);
		}

		#endregion
		
		public bool Alternative(HandStrengthFilter other)
		{
			return this.EqualsByProto(other);
		}

		public bool RequiresBoardHit => Card.RequiresBoardHit();

		public bool ContainsHandStrengthConditions => Card.HasHandValueConditions();

		/// <summary>
		/// An all-false mask is neither partial nor full.
		/// </summary>
		public bool IsPartialPreflopRange => PreflopRange != null && 
			(PreflopRange.Any(x => x) && PreflopRange.Any(x => !x));

		/// <summary>
		/// IsFullRangeSelected преффлоп и нет ни 1 заполненной ячейки для борда
		/// </summary>
		/// <returns></returns>
		public bool IsDefalut()
		{
			// No items, or only empty cells, means there are no board conditions, so the
			// full-preflop flag alone decides.
			if (Card.Items.Count == 0 || Card.GetAllHandStrengthCardCells().All(x=>x.IsEmpty))
				return IsFullPreflopRange;
			return false;
		}

		public HandStrengthDescriptionView GetDescriptionView()
		{
			var handViewModel = new HandStrengthCardViewModel(Card, null, null);
			handViewModel.UpdateChildTreeLevels();

			return new HandStrengthDescriptionView { DataContext = handViewModel };
		}

		public bool DependsOnBoard()
		{
			return Card != null && Card.RequiresBoardHit();
		}

		public bool DependsOnHoleCardsPS()
		{
			return Card != null && Card.HasHandValueConditions();
		}
	}
}
