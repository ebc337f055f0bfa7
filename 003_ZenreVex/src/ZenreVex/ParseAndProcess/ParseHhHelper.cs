/*
 * Builds preflop flags for each player from an ordered action list, using each nickname's first
 * typed or all-in action. It also reads an action word at the reader's position, returns its
 * action type and moves the reader past it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;
namespace ZenreVex.ParseAndProcess
{
	public class ParseHhHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<PlayerLightParseData> GetPlayerLightParseData(List<ActionParsedData> actions)
		{
			Dictionary<string, PlayerLightParseData> dictionary = new Dictionary<string, PlayerLightParseData>();
			// Set by the first raise. After that, a player's first action no longer counts as a
			// limp opportunity or a limp.
			bool flag = false;
			foreach (ActionParsedData action in actions)
			{
				if (action.Type.HasValue)
				{
					// Bet and any other type not listed here fall through, so a player whose first
					// action is a bet gets no record from it.
					switch (action.Type.GetValueOrDefault())
					{
					case ActionTypes.Fold:
						if (!dictionary.ContainsKey(action.Nickname))
						{
							dictionary.Add(action.Nickname, new PlayerLightParseData
							{
								Nickname = action.Nickname,
								HadVpipOpp = true,
								HadLimpOpp = !flag
							});
						}
						break;
					case ActionTypes.Call:
						if (!dictionary.ContainsKey(action.Nickname))
						{
							dictionary.Add(action.Nickname, new PlayerLightParseData
							{
								Nickname = action.Nickname,
								HadVpipOpp = true,
								DidVpip = true,
								HadLimpOpp = !flag,
								DidLimp = !flag
							});
						}
						break;
					case ActionTypes.Raise:
						if (!dictionary.ContainsKey(action.Nickname))
						{
							dictionary.Add(action.Nickname, new PlayerLightParseData
							{
								Nickname = action.Nickname,
								HadVpipOpp = true,
								DidVpip = true,
								DidPfr = true,
								HadLimpOpp = !flag
							});
						}
						else
						{
							// A later raise by a player already recorded only sets DidPfr; the
							// flags from that player's first action stay as they were.
							dictionary[action.Nickname].DidPfr = true;
						}
						flag = true;
						break;
					case ActionTypes.Check:
						if (!dictionary.ContainsKey(action.Nickname))
						{
							// A first-time check that is the list's final action gets no VPIP or
							// limp flags. For actions [A calls, B checks], B is last, so B's
							// DidVpip is false.
							bool isLastAction = action == actions.Last();
							dictionary.Add(action.Nickname, new PlayerLightParseData
							{
								Nickname = action.Nickname,
								HadVpipOpp = true,
								DidVpip = !isLastAction,
								DidLimp = !isLastAction,
								HadLimpOpp = !isLastAction
							});
						}
						break;
					}
				}
				else if (action.IsAllin == true && !dictionary.ContainsKey(action.Nickname))
				{
					// An untyped all-in counts as VPIP, but it leaves both limp fields and DidPfr
					// unset.
					dictionary.Add(action.Nickname, new PlayerLightParseData
					{
						Nickname = action.Nickname,
						HadVpipOpp = true,
						DidVpip = true
					});
				}
			}
			return dictionary.Values.ToList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ActionTypes? ReadActionTypeByChars(StringReader reader)
		{
			if (reader.Current == 'f')
			{
				reader.Skip(5);
				return ActionTypes.Fold;
			}
			if (reader.Current == 'r')
			{
				reader.Skip(6);
				return ActionTypes.Raise;
			}
			if (reader.Current == 'c')
			{
				// After 'c', a following 'a' means call. Any other character is taken as check.
				if (reader.NextChar == 'a')
				{
					reader.Skip(5);
					return ActionTypes.Call;
				}
				reader.Skip(6);
				return ActionTypes.Check;
			}
			if (reader.Current == 'b')
			{
				reader.Skip(4);
				return ActionTypes.Bet;
			}
			// When no letter matches, the reader is left where it was.
			return null;
		}
	}
}
