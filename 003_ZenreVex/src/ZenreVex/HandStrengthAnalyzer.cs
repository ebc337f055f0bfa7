/*
 * Matches a player's hand against hand-strength filters built from cells, each holding hand-value
 * and board bit masks for flop, turn and river. HitCase and Compare first check one cell against a
 * player's HandHsMask. For multi-cell filters they then replace each cell key in the filter's
 * expression text with "True" or "False" and hand the string to
 * HandStrengthExpressionHelper.Evaluate. Compare also builds a second expression for the Opp flag,
 * which stays true when the board could still fit the cell. The nickname-based entry points look
 * up the player's mask in handMasks first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZenreVex.Model;

namespace ZenreVex
{
    public partial class HandStrengthAnalyzer
    {
        /// <summary>
        /// Hand masks keyed by player nickname, read by CheckHandForFilter and HitsCase.
        /// </summary>
        private readonly Dictionary<string, HandHsMask> handMasks;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CaseOpp CheckHandForFilter(HandStrengthProxy hsProxy, string nickname)
        {
            // The indexer throws KeyNotFoundException when no mask exists for the nickname.
            return Compare(hsProxy, handMasks[nickname]);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HitsCase(HandStrengthProxy hsProxy, string nickname)
        {
            HandHsMask handMask;
            if (!handMasks.TryGetValue(nickname, out handMask))
            {
                // With no mask for the player, any expression other than the empty string counts
                // as a hit.
                return hsProxy.Exression != string.Empty;
            }

            return HitCase(hsProxy, handMasks[nickname]);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private HandValues GetHandValue(Poker.Streets streer, ParseAndProcess.PlayerInHand player, Board board)
        {
            // Unknown hole cards are valued as Air instead of being evaluated.
            if (!player.IsCardsKnown)
            {
                return HandValues.Air;
            }

            return HandValueEvaluator.GetHandValueMask(player.PocketCards.ListCards, board, streer);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CaseOpp Compare(HandStrengthProxy hsProxy, HandHsMask handMask)
        {
            bool chceOuter;
            string expression = hsProxy.Exression;
            string oppExpression = hsProxy.Exression;
            // Keys are replaced by plain text substitution, so each key must appear in the
            // expression exactly as stored in Cells.
            foreach (var cell in hsProxy.Cells)
            {
                var res = Compare(cell.Value, handMask);
                expression = expression.Replace(cell.Key, res.Case.ToString());
                // For a negated cell that needs a board hit, a true Opp turns the whole "!key"
                // into False, and the cell is not substituted a second time.
                if (cell.Value.RequiresBoardHit && oppExpression.Contains("!" + cell.Key) && res.Opp)
                {
                    oppExpression = oppExpression.Replace("!" + cell.Key, "False");
                    continue;
                }
                oppExpression = oppExpression.Replace(cell.Key, res.Opp.ToString());
            }
            // Any other negated cell whose Opp is true becomes True, so the negation no longer
            // rules the opponent case out.
            oppExpression = oppExpression.Replace("!True", "True");
            chceOuter = HandStrengthExpressionHelper.Evaluate(expression);

            // Opp is never false when Case is true.
            var caseAndOpp = new CaseOpp { Case = chceOuter, Opp = chceOuter || HandStrengthExpressionHelper.Evaluate(oppExpression) };
            return caseAndOpp;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool HitCase(HandStrengthProxy hsProxy, HandHsMask handMask)
        {
            var exression = hsProxy.Exression;
            if (string.IsNullOrEmpty(exression))
            {
                // A null or empty expression means no filter, so every hand hits.
                return true;
            }
            // A single-cell expression is answered directly from its cell without evaluating
            // expression text.
            if(hsProxy.IsSingleCellExpression == true)
            {
                var cell = hsProxy.Cells.First();
                return HitCase(cell.Value, handMask);
            }
            foreach (var cell in hsProxy.Cells)
            {
                    exression = exression.Replace(cell.Key, HitCase(cell.Value, handMask).ToString());
            }

            bool result =HandStrengthExpressionHelper.Evaluate(exression);
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool HitCase(HandStrengthCardCell filterCellMask, HandHsMask handMask)
        {
            // A zero street mask in the filter accepts any hand value on that street; a nonzero
            // one must share at least one bit with the hand's mask.
            if ((filterCellMask.FlopHandValueMask ==0 || (handMask.FlopHandValueMask & filterCellMask.FlopHandValueMask) > 0) &&
                (filterCellMask.TurnHandValueMask ==0 || (handMask.TurnHandValueMask & filterCellMask.TurnHandValueMask) > 0) &&
                (filterCellMask.RiverHandValueMask == 0 || (handMask.RiverHandValueMask & filterCellMask.RiverHandValueMask) > 0))
            {
                return CompareBoard(filterCellMask, handMask);
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CaseOpp Compare(HandStrengthCardCell filterCellMask, HandHsMask handMask)
        {
            bool hit;
            if ((filterCellMask.FlopHandValueMask != 0 && (handMask.FlopHandValueMask & filterCellMask.FlopHandValueMask) <= 0) || (filterCellMask.TurnHandValueMask != 0 && (handMask.TurnHandValueMask & filterCellMask.TurnHandValueMask) <= 0) || (filterCellMask.RiverHandValueMask != 0 && (handMask.RiverHandValueMask & filterCellMask.RiverHandValueMask) <= 0))
            {
                hit = false;
            }
            else
            {
                hit = CompareBoard(filterCellMask, handMask);
            }
            // && binds tighter than ||, so Opp is hit, or a board match when the cell has no
            // hand-value masks or the hand has any flop hand-value bit.
            return new CaseOpp { Case = hit, Opp = hit || ((filterCellMask.FlopHandValueMask == 0 && filterCellMask.TurnHandValueMask == 0 && filterCellMask.RiverHandValueMask == 0) || handMask.FlopHandValueMask > 0) && CompareBoard(filterCellMask, handMask) };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CompareBoard(HandStrengthCardCell filterCellMask, HandHsMask handMask)
        {
            // Flop and turn board masks of zero accept any board; a nonzero mask must share a bit
            // with the hand's board mask.
            if ((handMask.FlopBoardMask & filterCellMask.FlopBoardMask) <= 0 && filterCellMask.FlopBoardMask != 0)
            {
                return false;
            }

            if ((handMask.TurnBoardMask & filterCellMask.TurnBoardMask) <= 0 && filterCellMask.TurnBoardMask != 0)
            {
                return false;
            }

            if ((handMask.RiverBoardMask & filterCellMask.RiverBoardMask) > 0)
            {
                return true;
            }

            // The river has no zero wildcard here: without a shared bit, the cell passes only when
            // its river mask equals No_Card_On_River.
            return filterCellMask.RiverBoardMask == RiverBoard.No_Card_On_River;
        }
    }
}
