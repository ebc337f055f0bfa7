/*
 * Builds a StatChanges record through chained calls, each of which returns the same builder.
 * Position calls either set the player or villain flags directly or read them from a cell to the
 * left of the cursor. Action, IP/OOP and bet-sizing calls do not edit a filter at once. Instead
 * they append delegates to Changes.ActionOnFilter, which run in call order whenever that delegate
 * is later applied to a Filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Packages
{
	public partial class StatChangesBuilder
	{
		public StatChanges Changes;
		public StatsTableCursor Cursor;

		/// <summary>
		/// Moves the shared cursor, so later ...FromLeftSide calls scan the cells left of this
		/// cell.
		/// </summary>
		public StatChangesBuilder MoveTo(StatsTableCell cell)
		{
			if (cell == null)
				throw new ArgumentNullException(nameof(cell));

			Cursor.To(cell);
			return this;
		}

		/// <summary>
		/// Takes the first textual cell, in the order GetLeftCells yields them, whose text parses
		/// as positions. If no cell parses, PlayerPositions keeps whatever value it had before.
		/// </summary>
		public StatChangesBuilder PlayerPositionFromLeftSide()
		{
			foreach (var x in Cursor.GetLeftCells())
			{
				if (x.IsTextual && PackageCellDataReader.TryReadPositions(x.TextContent.Text, out var position))
				{
					Changes.PlayerPositions = position;
					break;
				}
			}

			return this;
		}

		/// <summary>
		/// Same scan as for the player, but the result goes to VillainPositions.
		/// </summary>
		public StatChangesBuilder VillainPositionFromLeftSide()
		{
			foreach (var j in Cursor.GetLeftCells())
			{
				if (j.IsTextual && PackageCellDataReader.TryReadPositions(j.TextContent.Text, out var position))
				{
					Changes.VillainPositions = position;
					break;
				}
			}

			return this;
		}

		public StatChangesBuilder VillainPosition(Positions pos)
		{
			Changes.VillainPositions = pos;
			return this;
		}

		public StatChangesBuilder PlayerPosition(Positions pos)
		{
			Changes.PlayerPositions = pos;
			return this;
		}

		/// <summary>
		/// Player goes to BB, then villain to SB. Each position call assigns rather than ORs, so a
		/// later call replaces the earlier value.
		/// </summary>
		public StatChangesBuilder BBvsSB => PlayerOnBB.VillainOnSB;

		public StatChangesBuilder MP1vsMP2 => PlayerPosition(Positions.MP1).VillainPosition(Positions.MP2);

		public StatChangesBuilder BlindsVsBTN => PlayerOnBlinds.VillainOnBTN;

		public StatChangesBuilder PlayerOnBTN => PlayerPosition(Positions.BTN);
		public StatChangesBuilder PlayerOnSB => PlayerPosition(Positions.SB);
		public StatChangesBuilder PlayerOnBB => PlayerPosition(Positions.BB);
		/// <summary>
		/// The flags are OR-combined, so this single value covers both SB and BB.
		/// </summary>
		public StatChangesBuilder PlayerOnBlinds => PlayerPosition(Positions.SB | Positions.BB);
		public StatChangesBuilder PlayerOnEP => PlayerPosition(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2);
		public StatChangesBuilder PlayerOnCO => PlayerPosition(Positions.CO);

		public StatChangesBuilder VillainOnBB => VillainPosition(Positions.BB);
		public StatChangesBuilder VillainOnBTN => VillainPosition(Positions.BTN);
		public StatChangesBuilder VillainOnBtnCo => VillainPosition(Positions.CO | Positions.BTN);
		public StatChangesBuilder VillainOnSB => VillainPosition(Positions.SB);
		public StatChangesBuilder VillainOnBlinds => VillainPosition(Positions.SB | Positions.BB);
		public StatChangesBuilder VillainOnEP => VillainPosition(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2);


		/// <summary>
		/// Parameter("IP") is stored immediately, but the last player action is only marked when
		/// ActionOnFilter runs against a filter.
		/// </summary>
		public StatChangesBuilder IP => ChangeFilter(x => x.GetAllPlayerActions().Last().SetPar(ActionParameters.IsInPositionToEveryone, true)).Parameter("IP");

		public StatChangesBuilder OOP => ChangeFilter(x => x.GetAllPlayerActions().Last().SetPar(ActionParameters.IsOutOfPositionToEveryone, true)).Parameter("OOP");

		public StatChangesBuilder PlayerRaises => AddAction(ActionTypes.Raise, true);
		public StatChangesBuilder PlayerCalls => AddAction(ActionTypes.Call, true);
		public StatChangesBuilder PlayerChecks => AddAction(ActionTypes.Check, true);
		public StatChangesBuilder PlayerFolds => AddAction(ActionTypes.Fold, true);
		public StatChangesBuilder PlayerBets => AddAction(ActionTypes.Bet, true);

		public StatChangesBuilder VillainRaises => AddAction(ActionTypes.Raise, false);
		public StatChangesBuilder VillainCalls => AddAction(ActionTypes.Call, false);
		public StatChangesBuilder VillainChecks => AddAction(ActionTypes.Check, false);
		public StatChangesBuilder VillainFolds => AddAction(ActionTypes.Fold, false);
		public StatChangesBuilder VillainBets => AddAction(ActionTypes.Bet, false);

		/// <summary>
		/// Appends the same ActionInFilter to every row of the street that GetLastActionsStreetData
		/// returns. For example, PlayerRaises followed by VillainCalls leaves each row ending in
		/// Raise(player), Call(villain).
		/// </summary>
		public StatChangesBuilder AddAction(ActionTypes actionType, bool isPlayersAction)
		{
			return ChangeFilter(x => x.GetLastActionsStreetData().ActionRows.ForEach(row =>
			                                                                         row.Actions.Add(new ActionInFilter(actionType, isPlayersAction))));
		}

		/// <summary>
		/// The first delegate is stored as is, and each later one wraps the existing chain so that
		/// earlier steps run first. Copying the old delegate into actionBuf before reassigning
		/// matters: reading Changes.ActionOnFilter inside the lambda would make it call itself.
		/// </summary>
		public StatChangesBuilder ChangeFilter(Action<Filter> action)
		{
			if (Changes.ActionOnFilter == null)
			{
				Changes.ActionOnFilter = action;
			}
			else
			{
				var actionBuf = Changes.ActionOnFilter;
				Changes.ActionOnFilter = x =>
				{
					actionBuf(x);
					action(x);
				};
			}

			return this;
		}

		public StatChangesBuilder Parameter(string par)
		{
			Changes.Parameter = par;
			return this;
		}

		/// <summary>
		/// Pot-relative variant that writes AmountToPotLeft/AmountToPotRight instead of the
		/// BB-based parameters.
		/// </summary>
		public StatChangesBuilder BetSizingToPot(double left, double? right, Func<Filter, IEnumerable<ActionInFilter>> getActions)
		{
			return BetSizing(left, right, ActionParameters.AmountToPotLeft, ActionParameters.AmountToPotRight, getActions);
		}

		/// <summary>
		/// Wraps the single action in a one-element array so it can share the multi-action
		/// overload.
		/// </summary>
		public StatChangesBuilder BetSizing(double left, double? right, Func<Filter, ActionInFilter> getAction)
		{
			return BetSizing(left, right, ActionParameters.AmountInBBLeft, ActionParameters.AmountInBBRight, x => new[] { getAction(x) });
		}

		public StatChangesBuilder BetSizing(double left, double? right, Func<Filter, IEnumerable<ActionInFilter>> getActions)
		{
			return BetSizing(left, right, ActionParameters.AmountInBBLeft, ActionParameters.AmountInBBRight, getActions);
		}

		/// <summary>
		/// Every action that getActions returns gets the left bound, but the right bound only when
		/// one is given. For example, BetSizing(2.5, null, ...) sets AmountInBBLeft=2.5 and leaves
		/// the range open above.
		/// </summary>
		public StatChangesBuilder BetSizing(double left, double? right, ActionParameters leftPar, ActionParameters rightPar, Func<Filter, IEnumerable<ActionInFilter>> getActions)
		{
			var changes = this.ChangeFilter(filter => getActions(filter).ForEach(x =>
			{
				x.SetPar(leftPar, left);
				if (right.HasValue)
					x.SetPar(rightPar, right.Value);
			}));
			// The bounds are also recorded on Changes right away, while the filter parameters are
			// applied only later.
			this.Changes.BetSizingLeft = left;
			this.Changes.BetSizingRight = right;
			return this;
		}

		/// <summary>
		/// Overwrites any earlier name, so the last call wins.
		/// </summary>
		public StatChangesBuilder Name(string statName)
		{
			this.Changes.Name = statName;
			return this;
		}
	}
}
