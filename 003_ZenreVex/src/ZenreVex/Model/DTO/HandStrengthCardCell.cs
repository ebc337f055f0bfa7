/*
 * Keeps six masks, one hand-value mask and one board mask per street, as raw ulong protobuf
 * members. Typed enum properties cast to and from those fields on every get and set.
 * RequiresBoardHit is true when any board mask is nonzero, and RequiresKnowCards when any
 * hand-value mask is nonzero. IsEmpty is true only when neither holds. LastStreet picks the latest
 * street with any nonzero mask.
 */
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.Model
{
	[ProtoContract(IgnoreListHandling = true)]
	public class HandStrengthCardCell : ZenreVex.Common.ProtoObject
	{
		/// <summary>
		/// The field keeps the raw value that is serialized. FlopHandValueMask and the other
		/// properties convert it to their enum type.
		/// </summary>
		[ProtoMember(1)]
		private ulong flopHandValueMask;
		[ProtoMember(2)]
		private ulong turnHandValueMask;
		[ProtoMember(3)]
		private ulong riverHandValueMask;
		[ProtoMember(4)]
		private ulong flopBoardMask;
		[ProtoMember(5)]
		private ulong turnBoardMask;
		[ProtoMember(6)]
		private ulong riverBoardMask;


		public HandValues FlopHandValueMask
		{
			get => (HandValues)flopHandValueMask;
			set => flopHandValueMask = (ulong)value;
		} 

		public HandValues TurnHandValueMask
		{
			get => (HandValues)turnHandValueMask;
			set => turnHandValueMask = (ulong)value;
		}

		public HandValues RiverHandValueMask
		{
			get => (HandValues)riverHandValueMask;
			set => riverHandValueMask = (ulong)value;
		}

		public FlopBoard FlopBoardMask
		{
			get => (FlopBoard)flopBoardMask;
			set => flopBoardMask = (ulong)value;
		}

		public TurnBoard TurnBoardMask
		{
			get => (TurnBoard)turnBoardMask;
			set => turnBoardMask = (ulong)value;
		}

		public RiverBoard RiverBoardMask
		{
			get => (RiverBoard)riverBoardMask;
			set => riverBoardMask = (ulong)value;
		}

		public bool RequiresBoardHit
		{
			get
			{
				return FlopBoardMask != 0 || TurnBoardMask != 0 || RiverBoardMask != 0;
			}
		}

		public bool RequiresKnowCards
		{
			get
			{
				return FlopHandValueMask != 0 || TurnHandValueMask != 0 || RiverHandValueMask != 0;
			}
		}

		public bool IsEmpty
		{
			get { return !RequiresBoardHit && !RequiresKnowCards; }
		}

		/// <summary>
		/// Checks from river back to flop, so the latest street wins. For example, a nonzero flop
		/// board mask plus a nonzero turn hand-value mask gives Turn. All six masks zero gives
		/// null.
		/// </summary>
		public Streets? LastStreet()
		{
			if (RiverBoardMask != 0 || RiverHandValueMask != 0)
				return Streets.River;
			if (TurnBoardMask != 0 || TurnHandValueMask != 0)
				return Streets.Turn;
			if (FlopBoardMask != 0 || FlopHandValueMask != 0)
				return Streets.Flop;
			return null;
		}
	}
}
