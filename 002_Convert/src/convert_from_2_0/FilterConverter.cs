/*
 * Migrates saved filters from the 2.0 model to the 2.1 model. ConvertFilters reads each old filter
 * through the old protobuf model and passes it to ConvertFilter, which hands each part to a
 * converter for streets, actions, ranges, bet sizing or hand strength. It then saves the result
 * under the new filter directory, in a subfolder taken from a matching editor tree-marker file
 * when one exists. Hand strength is the involved part: its old infix string of cell ids and
 * operators is bracketed by AddScopesForOr, parsed recursively by ConvertExpressionToCard and
 * mapped flag by flag, with merged old flags split into several new ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenreVex;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;
using Common;
using Range = ZenreVex.Common.Range;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib
{
	/// <summary>
	/// A converter that converts data from version 2.0 to version 2.1
	/// </summary>
	public static class FilterConverter
	{
		/// <summary>
		/// Converts the filters from 2.0 to 2.1 and saves them in the new location
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static void ConvertFilters()
		{
			// Stays empty when the marker directory is missing, so every filter is then saved
			// directly in the filter root.
			var filterTreeMarkers = new List<string>();

			var filterStatTreeMarkersDir = Path.Combine(Environment.CurrentDirectory, "Config", "Editor", "FilterList");
			// Markers are gathered once up front, because the directory holding them is deleted
			// only after every filter has been converted.
			if (Directory.Exists(filterStatTreeMarkersDir))
				filterTreeMarkers = Directory.GetFiles(filterStatTreeMarkersDir, "*.f", SearchOption.AllDirectories).ToList();

			// The loader built with the old protobuf model reads each .filter file, and the
			// callback receives the deserialized 2.0 filter.
			RefactoredObjectConverter.ConvertAll<Old.Filter>(
				Path.Combine(Environment.CurrentDirectory, "Config", "Filters"),
				".filter",
				oldFilter =>
				{
					var filter = ConvertFilter(oldFilter);
					// A marker matches by file name only: the filter name plus .f, or the same
					// with a leading percent sign. The first match wins, so same-named markers in
					// different subfolders resolve to whichever GetFiles listed first.
					var treeMarker = filterTreeMarkers.FirstOrDefault(x => Path.GetFileName(x) == oldFilter.Name + ".f" || Path.GetFileName(x) == "%" + oldFilter.Name + ".f");
					var filterDir = PathsProvider.GetAbsoluteDir<Filter>();
					// A matched marker is deleted, and its path is passed through Remove with the
					// marker root, the file name and the percent sign.
					if (treeMarker != null)
					{
						File.Delete(treeMarker);
						treeMarker = treeMarker.Remove(filterStatTreeMarkersDir).Remove(oldFilter.Name + ".f").Remove("%");
						treeMarker.RemoveLast(1);
						// Whatever remains of the marker path is appended to the filter directory,
						// placing the filter in a matching subfolder.
						if (treeMarker.Length > 0)
							filterDir += treeMarker;
					}
					// The target folder, possibly nested, must exist before SaveObject writes a
					// file inside it.
					DirectoryHelper.CreateIfNotExists(filterDir);
					new SaveLoadObjectProto().SaveObject(Path.Combine(filterDir, filter.GetFileName()), filter);
				},
				false,
				new SaveLoadObjectProto(Old.ProtobufOldModel.Model));

			// Runs after all filters are processed, so markers that matched no filter are
			// discarded with the directory.
			DirectoryHelper.DeleteIfExists(filterStatTreeMarkersDir);
		}
		
		/// <summary>
		/// Converts filter specified
		/// </summary>
		/// <param name="oldFilter">Filter in 2.0 format</param>
		/// <returns>Filter in 2.1 format</returns>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static Filter ConvertFilter(Old.Filter oldFilter)
		{
			// Default flags turn groups into empty lists and bet sizing into a fresh
			// ConfigBetSizing, dropping the stored old values. BuildSecondDiagram is the negation
			// of the old DoNotBuildSecondDiagram rule.
			return new Filter
			{
				Id = oldFilter.Id,
				Name = oldFilter.Name,
				IsBase = oldFilter.IsBase,
				Streets = oldFilter.Streets.Select(ConvertStreetFilterOptions).ToList(),
				GroupsIds = oldFilter.IsPostflopDiagramGroupsDefault ? new List<int>() : oldFilter.GroupsIds,
				HandStregth = ConvertHandStrengthFilter(oldFilter.HandStregth),
				HandOptions = oldFilter.HandOptions.ToDictionary(kv => ConvertHandOptionParameter(kv.Key), kv => kv.Value),
				BoardGroupsIds = oldFilter.IsBoardGroupsDefault ? new List<int>() : oldFilter.BoardGroupsIds,
				BetSizing = oldFilter.IsBetSizingGroupsDefault ? new ConfigBetSizing() : ConvertConfigBetSizing(oldFilter.BetSizing),
				BuildSecondDiagram = !oldFilter.BuildStatRules.DoNotBuildSecondDiagram,
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static HandOptionParameters ConvertHandOptionParameter(Old.HandOptionParameters oldPar)
		{
			// Maps by name, ignoring case; an old value with no same-named new member makes
			// Enum.Parse throw ArgumentException.
			return (HandOptionParameters)Enum.Parse(typeof(HandOptionParameters), oldPar.ToString(), true);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static Old.BuildStatRules ConvertBuildStatRules(Old.BuildStatRules oldRules)
		{
			// Round-trips the value: it is serialized with the old protobuf model and read back by
			// ProtoHelper.Deserialize, which is given no model here.
			return ProtoHelper.Deserialize<Old.BuildStatRules>(ProtoHelper.SerializeToString(oldRules, Old.ProtobufOldModel.Model));
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static ConfigBetSizing ConvertConfigBetSizing(Old.ConfigBetSizing oldConfigBetSizing)
		{
			// Each option is serialized with the old protobuf model and deserialized as the new
			// BetSizingOption, so fields carry over by protobuf member number rather than by name.
			return new ConfigBetSizing
			{
				DoNotCalculateBetSizingStats = oldConfigBetSizing.DoNotCalculateBetSizingStats,
				BetSizingOptions =  oldConfigBetSizing.BetSizingOptions.Select(x => ProtoHelper.Deserialize<BetSizingOption>(ProtoHelper.SerializeToString(x, Old.ProtobufOldModel.Model))).ToList()
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static ActionInFilter ConvertActionInFilter(Old.ActionInFilter oldAction)
		{
			// IsHerosAction is carried into IsPlayersAction. Pars starts empty and is filled below
			// because both its keys and its values need conversion.
			var action = new ActionInFilter
			{
				Type = oldAction.Type,
				IsPlayersAction = oldAction.IsHerosAction,
				Pars = new Dictionary<ActionParameters, double>(),
				Positions = oldAction.Positions,
				StatRanges = oldAction.StatRanges.Select(ConvertFilterStatRange).ToList(), 
				IsStatRangesAppliedToLeftVillains = oldAction.IsStatRangesAppliedToLeftVillains,
			};
			// An old value of -1 meant no upper bound and becomes positive infinity. If two old
			// keys convert to the same new parameter, Dictionary.Add throws.
			foreach (var kv in oldAction.Pars)
				action.Pars.Add(ConvertActionParameter(kv.Key), kv.Value.IsAlmostEqual(-1) ? double.PositiveInfinity : kv.Value);
			return action;
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static FilterStatRange ConvertFilterStatRange(Old.FilterStatRange oldFilterStatRange)
		{
			return new FilterStatRange
			{
				FilterId = oldFilterStatRange.FilterId,
				Range = ConvertRange(oldFilterStatRange.Range),
				MinOpportuniesCount = oldFilterStatRange.MinOpportuniesCount,
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static ActionParameters ConvertActionParameter(Old.ActionParameters par)
		{
			ActionParameters oldPar;
			// Same-named members map directly through a case-sensitive parse; only renamed ones
			// reach the switch.
			if (Enum.TryParse(par.ToString(), out oldPar))
				return oldPar;
			
			switch (par)
			{
				case Old.ActionParameters.IsFirstOnStreet:
					return ActionParameters.IsFirstNonFoldActionOnStreet;
				case Old.ActionParameters.IsLastOnStreet:
					return ActionParameters.IsLastNonFoldActionOnStreet;
				case Old.ActionParameters.IsLastInRoundOnStreet:
					return ActionParameters.IsInPositionToEveryone;
				case Old.ActionParameters.IsFirstHerosActionOnStreet:
					return ActionParameters.IsFirstPlayersActionOnStreet;
				case Old.ActionParameters.IsLastHerosActionOnStreet:
					return ActionParameters.IsLastPlayersActionOnStreet;
				default:
					// Any other old parameter has no counterpart; the exception propagates out of
					// ConvertFilter.
					throw new NotImplementedException("Should convert " + par);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static StreetFilterOptions ConvertStreetFilterOptions(Old.StreetFilterOptions oldStreetOptions)
		{
			var streetOptions = new StreetFilterOptions
			{
				Street = oldStreetOptions.Street,
				StreetDetails = ConvertStreetDetails(oldStreetOptions.StreetDetails),
				ActionRows = new List<ActionRow>()
			};
			ActionRow actionRow;
			// Each old action row's List becomes one ActionRow, keeping both row order and action
			// order.
			foreach (var oldActionRow in oldStreetOptions.Actions)
			{
				actionRow = new ActionRow();
				streetOptions.ActionRows.Add(actionRow);
				actionRow.Actions = oldActionRow.List.Select(ConvertActionInFilter).ToList();
			}
			
			return streetOptions;
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static StreetDetails ConvertStreetDetails(Old.StreetDetails oldStreetDetails)
		{
			// A missing or default old details object maps to null rather than to an empty
			// StreetDetails.
			if ((oldStreetDetails == null) || oldStreetDetails.IsDefault)
				return null;
			// The old left/right pairs are wrapped in Old.Range so ConvertRange applies the same
			// open-end rule to player count and to pot.
			return new StreetDetails
			{
				InitialPlayersCountRange = ConvertRange(new Old.Range(oldStreetDetails.PlayersLeft, oldStreetDetails.PlayersRight)),
				InitialPotRange = ConvertRange(new Old.Range(oldStreetDetails.InitialPotLeft, oldStreetDetails.InitialPotRight))
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static Range ConvertRange(this Old.Range oldRange)
		{
			// A right bound of -1 or double.MaxValue means unbounded, so Old.Range(2, -1) and
			// Old.Range(2, double.MaxValue) both become Range(2, +∞). The left bound is copied as
			// is.
			return new Range(oldRange.Left, 
				oldRange.Right.IsAlmostEqual(-1) || oldRange.Right.IsAlmostEqual(double.MaxValue) ? double.PositiveInfinity : oldRange.Right);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static HandStrengthFilter ConvertHandStrengthFilter(Old.HandStrengthFilter oldHs)
		{
			// IsFullPreflopRange is true when every entry of the old preflop range is set, and
			// also for an empty range, since All returns true there. An empty or whitespace
			// expression yields an empty card.
			var newHs = new HandStrengthFilter
			{
				PreflopRange = oldHs.PreflopRange,
				IsFullPreflopRange = oldHs.PreflopRange.All(x => x),
				Card = string.IsNullOrWhiteSpace(oldHs.SystemStr) ? new HandStrengthCard() : ConvertExpressionToCard(oldHs.SystemStr, oldHs.DicId_HandStrengthCell)
			};

			// An expression wrapped whole in brackets, such as ((1)&(2)), yields a card whose
			// single item is the inner card. That extra level is removed by promoting the inner
			// card; a lone cell stays wrapped.
			if (newHs.Card != null && newHs.Card.Items.Count == 1)
			{
				var firstCARD = newHs.Card.Items.First() as HandStrengthCard;
				if (firstCARD != null)
				{
					newHs.Card = firstCARD;
				}
			}
			
			return newHs;
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static HandStrengthCard ConvertExpressionToCard(string expression, Dictionary<int, Old.HandStrengthFilterCell> dicCells)
		{
			// Spaces are removed so the final branch of the scan never treats one as the start of
			// a cell id.
			expression = expression.Replace(" ", "");
			// Bracketing around | happens before parsing, so each Or operand reaches the loop as
			// its own bracketed group.
			expression = AddScopesForOr(expression);
			string curChar;
			var card = new HandStrengthCard();
			for (var i = 0; i < expression.Length; i++)
			{
				curChar = expression[i].ToString();
				if (curChar == "(")
				{
					// The group text excludes both brackets. Adding its length plus one moves i
					// onto the closing bracket, and the loop increment steps past it: in
					// (1&(2|3))&4 the group is 1&(2|3), length 7, so i goes from 0 to 8.
					var expInScopes = GetExpressionInScopes(expression, i);
					i += expInScopes.Length + 1;
					// A group with & or | becomes a nested card through recursion, a group with
					// only ! is a negated single cell, and anything else is one plain cell.
					if (IsExpressionConvertableToCard(expInScopes))
						card.Items.Add(ConvertExpressionToCard(expInScopes, dicCells));
					else if (IsEpressionNotAndSingleCell(expInScopes))
					{
						// The negation is folded into a preceding operator: And becomes AndNot and
						// Or becomes OrNot. A preceding Not is removed so the two negations
						// cancel; with no preceding operator, a Not item is added.
						if (card.Items.LastOrDefault() is HandStrengthCardOperator)
						{
							var oper = card.Items.Last().Cast<HandStrengthCardOperator>();
							if (oper.Operator == HandStrengthOperators.And)
								oper.Operator = HandStrengthOperators.AndNot;
							else if (oper.Operator == HandStrengthOperators.Or)
								oper.Operator = HandStrengthOperators.OrNot;
							else if (oper.Operator == HandStrengthOperators.Not)
								card.Items.Remove(oper);
						}
						else
							card.Items.Add(new HandStrengthCardOperator {Operator = HandStrengthOperators.Not});
						// The cell id is read after ! is removed from the group text.
						card.Items.Add(ConvertExpressionToCell(expInScopes.Remove("!"), dicCells));
					}
					else
						card.Items.Add(ConvertExpressionToCell(expInScopes, dicCells));
				}
				else if (curChar == "&")
					card.Items.Add(new HandStrengthCardOperator {Operator = HandStrengthOperators.And});
				else if (curChar == "!")
					card.Items.Add(new HandStrengthCardOperator {Operator = HandStrengthOperators.Not});
				else if (curChar == "|")
					card.Items.Add(new HandStrengthCardOperator {Operator = HandStrengthOperators.Or});
				else
				{
					// Any other character starts a cell id. ReadInt reads the whole digit run and
					// i advances by its digit count minus one, so 12 in 12&3 leaves i on the 2. An
					// id absent from dicCells throws KeyNotFoundException.
					var systemStr = ReadInt(expression, i);
					i += systemStr.ToString().Length - 1;
					card.Items.Add(ConvertHandStrengthCell(dicCells[systemStr]));
				}
			}
			return card;
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static HandStrengthCardCell ConvertExpressionToCell(string expression, Dictionary<int, Old.HandStrengthFilterCell> dicCells)
		{
			// ReadInt skips leading non-digits such as brackets, so (5) resolves to cell 5.
			return ConvertHandStrengthCell(dicCells[ReadInt(expression, 0)]);
		}


		/// <summary>
		/// Reads integer from the specified index in the specified string
		/// </summary>
		/// <param name="systemStr">A string that will be read</param>
		/// <param name="index">Index to start</param>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static int ReadInt(string systemStr, int index)
		{
			// Non-digits before the first digit are skipped, and the first non-digit after it ends
			// the run: ReadInt("(!12)&3", 0) returns 12. With no digit at all, intStr stays null
			// and int.Parse throws.
			string digetsToRead = "0123456789";
			bool digitsMet = false;
			string intStr = null;
			for (var i = index; i < systemStr.Length; i++)
			{
				if (digetsToRead.Contains(systemStr[i]))
				{
					intStr += systemStr[i];
					digitsMet = true;
				}
				else if (digitsMet)
					break;
			}
			return int.Parse(intStr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static string GetExpressionInScopes(string systemStr, int openScopeIndex)
		{
			// scopesMet counts nested opening brackets, and only a closing bracket at depth zero
			// ends the group. Without a match the rest of the string is returned; an empty pair
			// gives null because str starts as null.
			var scopesMet = 0;
			string str = null;
			for (var i = openScopeIndex + 1; i < systemStr.Length; i++)
			{
				if (systemStr[i] == '(')
					scopesMet ++;
				else if (systemStr[i] == ')')
				{
					if (scopesMet == 0)
						return str;
					scopesMet --;
				}
				str += systemStr[i];
			}
			return str;
		}

		/// <summary>
		/// Put scopes for OR operation according to the old convention
		/// </summary>
		/// <param name="systemStr">A string that will be modified</param>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static string AddScopesForOr(string systemStr)
		{
			// Old expressions put each Or operand in its own brackets, and this adds a second pair
			// around each, so (1)|(2) becomes ((1))|((2)). Inserting after | first keeps i on |
			// for the insert before it.
			var str = systemStr;
			for (var i = 0; i < str.Length; i++)
			{
				if (str[i] != '|')
					continue;
				str = str.Insert(i + 1, "(");
				str = str.Insert(i - 1, ")");
				var found = false;
				// Scans right for the operand's end. A closing bracket not preceded by an opening
				// one in this scan gets another closing bracket before it; at the last character,
				// one is inserted before that character.
				for (var j = i + 2; j < str.Length; j++)
				{
					if (str[j] == '(')
						found = true;
					else if (str[j] == ')')
					{
						if (!found)
						{
							str = str.Insert(j, ")");
							break;
						}
						found = false;
					}
					if (j == str.Length - 1)
					{
						str = str.Insert(j, ")");
						break;
					}
				}
				found = false;
				var scopesMet = i - 1;
				// Scans left the same way for the operand's start, inserting an opening bracket at
				// an unpaired opening bracket or at index 0.
				while (scopesMet >= 0)
				{
					if (str[scopesMet] == ')')
						found = true;
					else if (str[scopesMet] == '(')
					{
						if (!found)
						{
							str = str.Insert(scopesMet, "(");
							break;
						}
						found = false;
					}
					if (scopesMet == 0)
						str = str.Insert(scopesMet, "(");
					scopesMet --;
				}
				// Both insertions on the left shifted | right by two, so this moves i onto it and
				// the loop increment steps past it.
				i += 2;
			}
			return str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static bool IsExpressionConvertableToCard(string expression)
		{
			// A bracketed group holding any & or | has several operands and so must become a
			// nested card.
			return expression.Contains("|") || expression.Contains("&");
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static bool IsEpressionNotAndSingleCell(string expression)
		{
			// True for a group like !5: a negated cell with no binary operator.
			return !expression.Contains("|") && !expression.Contains("&") && expression.Contains("!");
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static HandStrengthCardCell ConvertHandStrengthCell(Old.HandStrengthFilterCell oldCell)
		{	
			// Board masks are converted for all three streets. The single old hand value mask goes
			// only to the street named by HandValueStreet; when that is unset or is another
			// street, no hand value mask is set.
			var newCell = new HandStrengthCardCell
			{
				FlopBoardMask = ConvertFlopBoardMask(oldCell.FlopBoardMask),
				TurnBoardMask = ConvertTurnBoardMask(oldCell.TurnBoardMask),
				RiverBoardMask = ConvertRiverBoardMask(oldCell.RiverBoardMask),
			};
			if (oldCell.HandValueStreet.HasValue)
			{
				if (oldCell.HandValueStreet.Value == Streets.Flop)
					newCell.FlopHandValueMask = ConvertHandValueMask(oldCell.HandValueMask);
				else if (oldCell.HandValueStreet.Value == Streets.Turn)
					newCell.TurnHandValueMask = ConvertHandValueMask(oldCell.HandValueMask);
				else if (oldCell.HandValueStreet.Value == Streets.River)
					newCell.RiverHandValueMask = ConvertHandValueMask(oldCell.HandValueMask);
			}
			return newCell;
		}

        /// <summary>
        /// Converts flag by flag into a mask that starts at 0. Same-named flags map directly, the
        /// merged TwoPairOrTrips splits into HighTwoPair, LowTwoPair and Trips, and any other flag
        /// throws.
        /// </summary>
        private static HandValues ConvertHandValueMask(Old.HandValues oldMask)
        {
            HandValues handValueMask = 0;
            foreach (Old.HandValues flag in EnumHelper.GetFlags(oldMask))
            {
                if (Enum.TryParse(flag.ToString(), out HandValues newHandValue))
                {
                    handValueMask |= newHandValue;
                }
                else if (flag == Old.HandValues.TwoPairOrTrips)
                {
                    handValueMask |= HandValues.HighTwoPair;
                    handValueMask |= HandValues.LowTwoPair;
                    handValueMask |= HandValues.Trips;
                }
                else
                    throw new NotImplementedException("Should convert " + flag);
            }
            return handValueMask;
        }
        
        /// <summary>
        /// Follows the hand value approach; merged old rank groups expand to each rank they
        /// covered, so HighCardT8 sets HighCardT, HighCard9 and HighCard8.
        /// </summary>
        private static FlopBoard ConvertFlopBoardMask(Old.FlopBoard oldMask)
        {
            FlopBoard boardMask = 0;
            foreach (Old.FlopBoard flag in EnumHelper.GetFlags(oldMask))
            {
                if (Enum.TryParse(flag.ToString(), out FlopBoard flopBoard))
                {
                    boardMask |= flopBoard;
                }
                else if (flag == Old.FlopBoard.HighCardQJ)
                {
                    boardMask |= FlopBoard.HighCardQ;
                    boardMask |= FlopBoard.HighCardJ;
                }
                else if (flag == Old.FlopBoard.HighCardT8)
                {
                    boardMask |= FlopBoard.HighCardT;
                    boardMask |= FlopBoard.HighCard9;
                    boardMask |= FlopBoard.HighCard8;
                }
                else if (flag == Old.FlopBoard.HighCard98)
                {
                    boardMask |= FlopBoard.HighCard9;
                    boardMask |= FlopBoard.HighCard8;
                }
                else if (flag == Old.FlopBoard.SecondCardQJ)
                {
                    boardMask |= FlopBoard.SecondCardQ;
                    boardMask |= FlopBoard.SecondCardJ;
                }
                else if (flag == Old.FlopBoard.SecondCardT8)
                {
                    boardMask |= FlopBoard.SecondCardT;
                    boardMask |= FlopBoard.SecondCard9;
                    boardMask |= FlopBoard.SecondCard8;
                }
                else if (flag == Old.FlopBoard.SecondCard98)
                {
                    boardMask |= FlopBoard.SecondCard9;
                    boardMask |= FlopBoard.SecondCard8;
                }
                else if (flag == Old.FlopBoard.ThirdCardQJ)
                {
                    boardMask |= FlopBoard.ThirdCardQ;
                    boardMask |= FlopBoard.ThirdCardJ;
                }
                else if (flag == Old.FlopBoard.ThirdCardT8)
                {
                    boardMask |= FlopBoard.ThirdCardT;
                    boardMask |= FlopBoard.ThirdCard9;
                    boardMask |= FlopBoard.ThirdCard8;
                }
                else
                    throw new NotImplementedException("Should convert " + flag);
            }
            return boardMask;
        }
        
        /// <summary>
        /// Old flags without a same-named member fall to explicit cases: KJ spreads over K, J and
        /// OtherK, and TLower over T98, TOtherLower, W432 and W543.
        /// </summary>
        private static TurnBoard ConvertTurnBoardMask(Old.TurnBoard oldMask)
        {
            TurnBoard boardMask = 0;
            foreach (Old.TurnBoard flag in EnumHelper.GetFlags(oldMask))
            {
                if (Enum.TryParse(flag.ToString(), out TurnBoard newTurn))
                {
                    boardMask |= newTurn;
                }
                else if (flag == Old.TurnBoard.A)
                {
                    boardMask |= TurnBoard.A;
                }
                else if (flag == Old.TurnBoard.KJ)
                {
                    boardMask |= TurnBoard.K;
                    boardMask |= TurnBoard.J;
                    boardMask |= TurnBoard.OtherK;
                }
                else if (flag == Old.TurnBoard.TLower)
                {
                    boardMask |= TurnBoard.T98;
                    boardMask |= TurnBoard.TOtherLower;
                    boardMask |= TurnBoard.W432;
                    boardMask |= TurnBoard.W543;
                }
                else
                    throw new NotImplementedException("Should convert " + flag);
            }
            return boardMask;
        }
        
        /// <summary>
        /// Mirrors the turn conversion with the river enum and the same expansions, throwing on any
        /// flag it cannot map.
        /// </summary>
        private static RiverBoard ConvertRiverBoardMask(Old.RiverBoard oldMask)
        {
            RiverBoard boardMask = 0;
            foreach (Old.RiverBoard flag in EnumHelper.GetFlags(oldMask))
            {
                if (Enum.TryParse(flag.ToString(), out RiverBoard newRiver))
                {
                    boardMask |= newRiver;
                }
                else
                {
                    if (flag == Old.RiverBoard.A)
                    {
                        boardMask |= RiverBoard.A;
                    }
                    else if (flag == Old.RiverBoard.KJ)
                    {
                        boardMask |= RiverBoard.K;
                        boardMask |= RiverBoard.J;
                        boardMask |= RiverBoard.OtherK;
                    }
                    else if (flag == Old.RiverBoard.TLower)
                    {
                        boardMask |= RiverBoard.T98;
                        boardMask |= RiverBoard.TOtherLower;
                        boardMask |= RiverBoard.W432;
                        boardMask |= RiverBoard.W543;
                    }
                    else
                        throw new NotImplementedException("Should convert " + flag);
                }
            }
            return boardMask;
        }
	}
}
