/*
 * Per-street filter conditions for protobuf serialization. StreetDetails holds player count and
 * initial pot ranges with value equality, and StreetFilterOptions pairs a street with those
 * details and a list of action rows. IsDefault on the options combines the details check with
 * whether any row holds an action. GetOrCreateStreetDetails fills the details on demand. The row
 * methods change ActionRows in place, so the list must be non-null before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using ProtoBuf;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model
{
	[Serializable]
	[ProtoContract]
	public partial class StreetDetails : IEquatable<StreetDetails>
	{
		[ProtoMember(1)]
		public Range InitialPlayersCountRange;

		[ProtoMember(2)]
		public Range InitialPotRange;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsDefault()
		{
			// Default when the player range covers at least 2 to 10 and the pot range is zero to
			// infinity; the tolerance lets a left bound such as 2.0000005 still count as 2.
			return (InitialPlayersCountRange.Left <= 2.000001 && InitialPlayersCountRange.Right >= 10d) && InitialPotRange.IsZeroToInf;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDescription()
		{
			// Starts null so the method returns null, not an empty string, when both ranges are
			// default; in C#, appending to null treats it as empty.
			string description = null;

			if ( !InitialPlayersCountRange.IsFrom2To10 )
			{
				description += $"{InitialPlayersCountRange.GetDescription( Properties.Poker.Players, 2 )}\n";
			}

			if ( !InitialPotRange.IsZeroToInf )
			{
				description += $"{InitialPotRange.GetDescription( Properties.Poker.Pot, 2 )}\n";
			}

			// Each appended part ends in a newline, and only non-null text is passed to
			// CutLastChar.
			return description == null ? null : description.CutLastChar();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Equals(StreetDetails other)
		{
			// Compares both ranges with the static object.Equals, which also treats two null
			// ranges as equal.
			return other != null && ( ReferenceEquals( this, other ) || Equals( InitialPlayersCountRange, other.InitialPlayersCountRange ) && Equals( InitialPotRange, other.InitialPotRange ) );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			// Requires the exact same runtime type, so a subclass instance never equals a base
			// instance.
			return obj != null && ( ReferenceEquals( this, obj ) || obj.GetType() == GetType() && Equals( ( StreetDetails ) obj ) );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			unchecked
			{
				// Multiplying by 397 before the XOR makes swapped ranges usually hash differently.
				// The unchecked block lets the product wrap on overflow, and null ranges add 0,
				// matching Equals.
				return ( InitialPlayersCountRange != null ? InitialPlayersCountRange.GetHashCode() : 0 ) * 397 ^ ( InitialPotRange != null ? InitialPotRange.GetHashCode() : 0 );
			}
		}
	}

	[ProtoContract]
	public partial class StreetFilterOptions
	{
		[ProtoMember( 1 )]
		public Streets Street;

		[ProtoMember(2)]
		public StreetDetails StreetDetails;

		[ProtoMember(3)]
		public List<ActionRow> ActionRows;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Alternative(StreetFilterOptions other)
		{
			// Delegates the comparison entirely to EqualsByProto.
			return this.EqualsByProto( other );
		}

		public ActionRow FirstActionRow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => ActionRows.FirstOrDefault();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool HasAction()
		{
			// True once any row has at least one action; empty rows do not count.
			return ActionRows.FirstOrDefault( list => list.Actions.Count > 0 ) != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsDefault()
		{
			// Missing details count as default, so the options are default only when the details
			// are absent or default and no row holds an action.
			return (StreetDetails == null || StreetDetails.IsDefault()) && !HasAction();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<string> GetActionsHashes()
		{
			return ActionRows.Select( x => x.GetActionsHash() );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsFirstAction(ActionInFilter action, Func<ActionInFilter, bool> filterFunc)
		{
			// Finds the row that contains the action, then compares with == the first action in
			// that row matching filterFunc; a non-null action found in no row gives false.
			var actionRow = GetActionRow( action );
			return actionRow?.Actions.FirstOrDefault( filterFunc ) == action;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ActionRow GetActionRow(ActionInFilter a)
		{
			// First row whose Actions contain the action, or null.
			return ActionRows.FirstOrDefault( x => x.Actions.Contains( a ) );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddActionRow(params ActionInFilter[] actions)
		{
			ActionRows.Add( new ActionRow( actions ) );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveActionRows(Func<ActionRow, bool> predicate)
		{
			// Removes every matching row in place.
			ActionRows.RemoveAll( x => predicate( x ) );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ActionRow CreateActionRow()
		{
			var filterRow = new ActionRow();
			// The empty row is added before it is returned, so the caller fills it in place.
			ActionRows.Add( filterRow );
			return filterRow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StreetDetails GetOrCreateStreetDetails()
		{
			// Creates and stores empty details on the first call, so later calls return the same
			// instance.
			return StreetDetails ?? (StreetDetails = new StreetDetails());
		}
	}
}
