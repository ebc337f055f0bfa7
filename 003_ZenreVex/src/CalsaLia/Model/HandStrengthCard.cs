/*
 * Holds a protobuf-serialized tree of hand strength conditions, where Items mixes cell conditions,
 * nested cards and operator tokens in order. Recursive queries walk the tree to find the latest
 * street, any board-hit or known-card requirement, and all cells. GetHandStrengthProxy flattens
 * the tree into a boolean expression string such as "1 & (2 | !3)". It numbers each cell from a
 * supplied id source, maps each number to its cell, and wraps each nested card in parentheses.
 */
namespace ZenreVex.Model
{
	#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using global::Common;

using ZenreVex.Common;
using ZenreVex.Model.Builders;
using ZenreVex.Poker;

using ProtoBuf;

#endregion

[ProtoContract]
public partial class HandStrengthCard : ProtoObject
	{
		[ProtoMember(1)]
		public List<ProtoObject> Items;

		public bool IsEmpty
		{
			get
			{
				// If Items holds only operators there are no cells, so All is true on the empty
				// sequence and the card counts as empty.
				return Items.Count == 0 || this.GetAllHandStrengthCardCells().All(x => x.IsEmpty);
			}
		}

		public static HandStrengthCardBuilder Create()
		{
			return new HandStrengthCardBuilder();
		}

		public Streets? LastStreet()
		{
			// -1 means no street was found; a nested card or cell that reports null also
			// contributes -1, so the result is null only when nothing under this card has a
			// street.
			int lastStreet = -1;
			int? tempLastStreet;
			foreach (var item in Items)
			{
				if (item is HandStrengthCard)
				{
					tempLastStreet = (int?)item.Cast<HandStrengthCard>().LastStreet();
					lastStreet = Math.Max(lastStreet, tempLastStreet.HasValue ? tempLastStreet.Value : -1);
				}
				else if (item is HandStrengthCardCell)
				{
					tempLastStreet = (int?)item.Cast<HandStrengthCardCell>().LastStreet();
					lastStreet = Math.Max(lastStreet, tempLastStreet.HasValue ? tempLastStreet.Value : -1);
				}
			}
			if (lastStreet == -1)
			{
				return null;
			}
			return (Streets)lastStreet;
		}

		public bool RequiresBoardHit()
		{
			bool requiresBoardHit = false;
			// Returns at the first nested card or cell that requires a board hit, searching
			// depth-first in item order.
			foreach (var item in Items)
			{
				if (item is HandStrengthCard && item.Cast<HandStrengthCard>().RequiresBoardHit())
				{
					return requiresBoardHit = true;
				}
				if (item is HandStrengthCardCell && item.Cast<HandStrengthCardCell>().RequiresBoardHit)
				{
					return requiresBoardHit = true;
				}
			}
			return false;
		}

		public bool HasHandValueConditions()
		{
			bool hasHandValue = false;
			// Any cell at any depth that requires known cards makes the whole card count as having
			// hand-value conditions.
			foreach (var item in Items)
			{
				if (item is HandStrengthCard)
				{
					if (item.Cast<HandStrengthCard>().HasHandValueConditions())
					{
						return hasHandValue = true;
					}
				}
				if (item is HandStrengthCardCell)
				{
					if (item.Cast<HandStrengthCardCell>().RequiresKnowCards)
					{
						return hasHandValue = true;
					}
				}
			}
			return false;
		}

		public HandStrengthProxy GetHandStrengthProxy()
		{
			// Uses IdHelper.GenerateUniqueId as the source of cell numbers.
			return GetHandStrengthProxy(IdHelper.GenerateUniqueId);
		}

		public IEnumerable<HandStrengthCardCell> GetAllHandStrengthCardCells()
		{
			// Union removes repeats, so a cell that appears more than once in the tree is returned
			// once.
			return Items.OfType<HandStrengthCardCell>().Union(Items.OfType<HandStrengthCard>().SelectMany(x => x.GetAllHandStrengthCardCells()));
		}

		public HandStrengthProxy GetHandStrengthProxy(Func<int> getNextIdFunc)
		{
			var res = new HandStrengthProxy();
			var expression = new Expression();
			// Items are visited in order, so [cell, And, card[cell, Or, Not, cell]] with ids 1, 2,
			// 3 gives the query "1 & (2 | !3)", and Cells maps "1", "2" and "3" to their cells.
			foreach (var item in Items)
			{
				if (item is HandStrengthCard)
				{
					expression.Add("(");
					// The nested call draws from the same id function, so its cell ids continue
					// the outer numbering; its cells are copied in with Dictionary.Add, which
					// throws if the function ever repeats an id.
					var hsp = (item as HandStrengthCard).GetHandStrengthProxy(getNextIdFunc);

					// A nested card with no items has a null expression, which still leaves "()"
					// in the query.
					expression.Add(hsp.Exression ?? string.Empty);
					hsp.Cells.ForEach(x => res.Cells.Add(x.Key, x.Value));

					expression.Add(")");
				}
				else if (item is HandStrengthCardCell)
				{
					int nextId = getNextIdFunc();
					res.Cells.Add(nextId.ToString(CultureInfo.InvariantCulture), (HandStrengthCardCell) item);
					expression.Add(nextId);
				}
				else if (item is HandStrengthCardOperator)
				{
					var sco = (HandStrengthCardOperator) item;
					if (sco.Operator == HandStrengthOperators.And)
					{
						expression.Add(" & ");
					}
					else if (sco.Operator == HandStrengthOperators.Or)
					{
						expression.Add(" | ");
					}
					else if (sco.Operator == HandStrengthOperators.Not)
					{
						expression.Add("!");
					}
					else if (sco.Operator == HandStrengthOperators.AndNot)
					{
						expression.Add(" & !");
					}
					else if (sco.Operator == HandStrengthOperators.OrNot)
					{
						expression.Add(" | !");
					}
				}
			}
			// An empty or blank query becomes null rather than an empty string.
			res.Exression = string.IsNullOrWhiteSpace(expression.Query) ? null : expression.Query;
			// A lone negated cell such as "!1" does not count as a single-cell expression.
			res.IsSingleCellExpression = res.Cells.Count == 1 && res.Exression != null && !res.Exression.StartsWith("!");
			return res;
		}

		/// <summary>
		/// Builds the query by inserting at Position; Add moves Position to the end of what it
		/// inserted, so successive Add calls append in order, while Brackets moves past only the
		/// opening bracket.
		/// </summary>
		private class Expression
		{
			public string Query = string.Empty;
			public int Position;

			public void Space()
			{
				Query = Query.Insert(Position, " ");
				++Position;
			}

			public void Brackets()
			{
				Query = Query.Insert(Position, "()");
				++Position;
			}

			public void Add(string s)
			{
				Query = Query.Insert(Position, s);
				Position += s.Length;
			}

			public void Add(int id)
			{
				var cellIdString = id.ToString(CultureInfo.InvariantCulture);
				Query = Query.Insert(Position, cellIdString);
				Position += cellIdString.Length;
			}
		}
	}
}
