/*
 * Turns the lines of one Pacific hand history into a HandParseResult, and offers a lighter pass
 * that collects only the game number, the date, the room, the seats and the action types. Parse
 * reads the lines in order: the header, the table or tournament line, the button line, the seat
 * lines, the blind and ante posts, the hero's cards, the board cards, the actions and then the
 * summary. The strokes reader keeps its position between these steps, so each read needs the
 * earlier one to have left the cursor on the right line. A hand whose summary has no "collected"
 * line is rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Common;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;
namespace ZenreVex.ParseAndProcess
{
	public class PacificParser : IHHParser
	{
		private const string DateFormat = "dd MM yyyy H:mm:ss";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CanParse(StringBuilder hh, List<string> strokes)
		{
			// Accepts a first line that mentions "Hand History for G" but does not begin with
			// "***** Hand His", which would otherwise match too.
			return strokes[0].Contains("Hand History for G") && !strokes[0].StartsWith("***** Hand His");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HandParseResult Parse(StringBuilder hh, List<string> ss)
		{
			HandParseResult result = new HandParseResult(Rooms.Pacific, hh);
			PacificStrokesReader strokes = new PacificStrokesReader(ss, result);
			result.IsZoom = strokes.Current.ContainsNext("Snap", 40);
			result.GameNumber = (long)strokes.Current.SkipAfter("for Game ").ReadIntFromCurrent().Value;
			strokes.Next();
			result.IsLimit = strokes.CurrentStroke.Contains("Fix Limit");
			result.IsOmaha = strokes.CurrentStroke.Contains("Omaha");
			result.Currency = strokes.Current.ReadCurrencyFromStart();
			// The date comes after "***" and one more character, in day month year order with a
			// 24-hour hour.
			result.DatePlayed = strokes.Current.SkipAfter("***").Skip(1).ReadDateTime("dd MM yyyy H:mm:ss");
			// A second line that starts with "Tour" marks a tournament, so the header currency is
			// cleared.
			if (strokes.Next().Stroke.StartsWith("Tour"))
			{
				result.IsTourney = true;
				result.Currency = null;
				result.TournamentInfo.TournamentId = strokes.Current.Skip(12).ReadIntFromCurrent();
				result.TournamentInfo.IsFreeroll = strokes.Current.Skip(1).Next("Free");
				// A buy-in is read only for a paid tournament, and a rake only when a '+' follows
				// and the tournament is not a freeroll.
				if (!result.TournamentInfo.IsFreeroll.Value)
				{
					strokes.Current.ReadTournamentCurrency().ReadBuyin();
				}
				if (strokes.Current.Skip(1).Next('+') && !result.TournamentInfo.IsFreeroll.Value)
				{
					strokes.Current.Skip(2).ReadTournamentRake();
				}
				strokes.Current.SkipAfter('#').ReadTableNumber();
				if (strokes.Current.SkipAfter("Max").HasCurrent)
				{
					// Steps back from the end of "Max" so that the next space found is the one
					// before the seat count, which is then read.
					strokes.Current.Index -= 8;
					result.TableSize = strokes.Current.SkipAfter(' ').ReadIntFromCurrent();
				}
				// Tournament tables get a name built from the tournament id and the table number.
				result.TableName = $"ID #{result.TournamentInfo.TournamentId} Table #{result.TableNumber}";
			}
			else
			{
				if (strokes.Current.Skip(10).SkipAfter(" Max ").HasCurrent)
				{
					strokes.Current.MoveBack(8).SkipAfter(' ');
					// The cash table name runs from column 6 up to the character before the seat
					// count, and is trimmed.
					result.TableName = strokes.CurrentStroke.Substring(6, strokes.Current.Index - 7).Trim();
					result.TableSize = strokes.Current.ReadIntFromCurrent();
				}
				else
				{
					// Without " Max " in the line, the name runs from column 6 up to '('.
					result.TableName = strokes.Current.ReturnOnStart().Skip(6).ReadUntil('(')
						.TrimEnd(Array.Empty<char>());
				}
				// Play money overrides the currency read from the header.
				if (strokes.Current.ContainsNext("Play Money"))
				{
					result.Currency = Currencies.PlayMoney;
				}
			}
			strokes.Next().Skip(5).ReadButtonSeatNumber();
			result.PlayersParseData = strokes.MoveNext().NextStartedWith("Seat ").ToList((StringReader a) => ReadPlayer(a));
			// Seat numbers are normalised before the players are bound to the reader.
			FixSeatsIfNeed(result);
			strokes.BindPlayers(result.PlayersParseData);
			foreach (PlayerStrokeReader playerStroke in strokes.PlayersStrokesUntil((StringReader r) => r.Next("** Dealing")))
			{
				playerStroke.Skip(1);
				// A fold before the cards are dealt marks the player as sitting out; other lines
				// are considered only if they start with 'p' (a post).
				if (playerStroke.Reader.Next("folds"))
				{
					playerStroke.Player.IsSittingOut = true;
				}
				else
				{
					if (playerStroke.Reader.Current != 'p')
					{
						continue;
					}
					playerStroke.Reader.Skip(6);
					// The first ante, small blind and big blind seen set the amounts. Each skip
					// moves past the words in front of the amount.
					if (!result.Ante.HasValue && playerStroke.Reader.Next("ante"))
					{
						result.Ante = playerStroke.Reader.Skip(6).ReadDouble();
						continue;
					}
					if (!result.SBAmount.HasValue && playerStroke.Reader.Next("small"))
					{
						result.SBAmount = playerStroke.Reader.Skip(13).ReadDouble();
						playerStroke.Player.PostedSmallBlind = true;
						continue;
					}
					if (!result.BBAmount.HasValue && playerStroke.Reader.Next("big"))
					{
						result.BBAmount = playerStroke.Reader.Skip(11).ReadDouble();
						playerStroke.Player.PostedBigBlind = true;
						continue;
					}
					// Posts seen before both blinds are known are ignored. After that, any further
					// blind post counts as out of queue.
					if (!result.SBAmount.HasValue || !result.BBAmount.HasValue)
					{
						continue;
					}
					if (playerStroke.Reader.Next("big"))
					{
						playerStroke.Player.PostedBigBlindOutOfQueue = true;
					}
					else if (playerStroke.Reader.Next("small"))
					{
						playerStroke.Player.PostedSmallBlindOutOfQueue = true;
					}
					else if (playerStroke.Reader.ContainsNext("dead blind"))
					{
						playerStroke.Player.PostedBigBlindOutOfQueue = true;
						playerStroke.Player.PostedSmallBlindOutOfQueue = playerStroke.Reader.ContainsNext('+');
					}
				}
			}
			if (result.IsCash)
			{
				// Sitting-out players are removed only in cash games.
				strokes.RemoveSitoutedPlayers();
			}
			strokes.Skip(1);
			if (strokes.Current.Next("Dealt to"))
			{
				strokes.Current.Skip(9).ReadHeroPlayer(strokes.PlayersSorted).PocketCards = new PocketCards(ReadCards(strokes.Current));
			}
			// Preflop is always added first; actions go to whichever street streetData holds at
			// that moment.
			StreetParsedData streetData = new StreetParsedData
			{
				Street = Streets.Preflop
			};
			result.StreetsParseData.Add(streetData);
			// The callbacks are nested, so the turn handler is set up only after a flop line and
			// the river handler only after a turn line. Each handler moves streetData on to the
			// new street.
			strokes.OnStartsWith("** Dealing flop **", delegate(StrokesReader r)
			{
				streetData = result.AddNextStreet(ReadCards(r.Current.Skip(15)));
				strokes.OnStartsWith("** Dealing turn **", delegate(StrokesReader r1)
				{
					streetData = result.AddNextStreet(ReadCards(r1.Current.Skip(15)));
					strokes.OnStartsWith("** Dealing river **", delegate(StrokesReader r2)
					{
						streetData = result.AddNextStreet(ReadCards(r1.Current.Skip(16)));
					});
				});
			});
			ActionStrokeReader lastActionStroke = null;
			Streets lastStreet = Streets.Preflop;
			foreach (ActionStrokeReader actionStroke in strokes.ActionStrokesUntil((StringReader r) => r.Next("** Summary")))
			{
				// A line that repeats the last accepted action line on the same street is skipped.
				if (lastStreet == streetData.Street && actionStroke.Reader.Stroke == lastActionStroke?.Reader.Stroke)
				{
					continue;
				}
				ActionParsedData action = ReadAction(actionStroke);
				if (action != null)
				{
					lastStreet = streetData.Street;
					lastActionStroke = actionStroke;
					streetData.AddAction(action);
				}
			}
			bool hasCollected = false;
			if (strokes.Current.Next("** Summary"))
			{
				foreach (PlayerStrokeReader summaryStroke in strokes.MoveNext().PlayersStrokesUntilEnd())
				{
					summaryStroke.Skip(1);
					if (summaryStroke.Reader.Next("shows") || summaryStroke.Reader.Next("mucks"))
					{
						// Cards already known, such as the hero's, are kept; otherwise the shown
						// or mucked cards are parsed.
						summaryStroke.Player.PocketCards = summaryStroke.Player.PocketCards ?? PocketCards.TryParse(ReadCards(summaryStroke.Skip(6).Reader.Skip(1)));
						continue;
					}
					if (summaryStroke.Reader.Next("collected"))
					{
						PlayerParsedData player = summaryStroke.Player;
						double? potWonAtSd = player.PotWonAtSd;
						double value = summaryStroke.Reader.Skip(10).ReadDouble();
						// The amount is added to an existing PotWonAtSd; a null value stays null.
						// Any collect line sets hasCollected.
						player.PotWonAtSd = ((!potWonAtSd.HasValue) ? null : new double?(potWonAtSd.GetValueOrDefault() + value));
						hasCollected = true;
					}
				}
			}
			if (!hasCollected)
			{
				throw new InvalidOperationException("Hand History is incomplete");
			}
			result.CheckPlanetConverter();
			return result;
		}

		/// <summary>
		/// Reads only the game number, the date, the seats and the action types without amounts, up
		/// to the next "**" line after dealing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HandLightParseResult LightParse(StringBuilder hh, List<string> ss)
		{
			HandLightParseResult handLightParseResult = new HandLightParseResult(Rooms.Pacific, hh);
			StrokesReader strokesReader = new StrokesReader(ss);
			handLightParseResult.GameNumber = strokesReader.Current.SkipAfter("for Game").ReadLong().Value;
			handLightParseResult.DatePlayed = strokesReader.Next().SkipAfter("*** ").ReadDateTime("dd MM yyyy H:mm:ss");
			strokesReader.Next().SkipAfter(' ').ReadUntil('_', out string x);
			// A prefix of fewer than 6 characters before '_' that is a known room abbreviation
			// sets Room to that room, while HhFormatRoom stays Pacific.
			if (x != null && x.Length < 6 && RoomsHelper.IsRoomAbbreviation(x))
			{
				handLightParseResult.Room = RoomsHelper.RoomFromAbbreviation(x);
				handLightParseResult.HhFormatRoom = Rooms.Pacific;
			}
			List<PlayerParsedData> list = strokesReader.Skip(2).SkipUntil((string s) => s.StartsWith("Seat")).StartedWith("Seat ").ToList((StringReader a) => ReadPlayer(a, false));
			strokesReader.BindPlayers(list);
			handLightParseResult.PlayersParseData = ParseHhHelper.GetPlayerLightParseData(strokesReader.SkipAfter((string s) => s.StartsWith("** Dealing")).ActionStrokesUntil((StringReader r) => r.Next("**")).Select((ActionStrokeReader a) => ReadAction(a, false))
				.NotNull()
				.ToList());
			return handLightParseResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private PlayerParsedData ReadPlayer(StringReader reader, bool readAll = true)
		{
			// A new PlayerSeatReader is made for each seat line; readAll false gives the lighter
			// seat data.
			return new PlayerSeatReader().ReadPlayerOnSeat(reader, readAll);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ActionParsedData ReadAction(ActionStrokeReader reader, bool readAmount = true)
		{
			reader.Reader.Skip(1);
			reader.ReadActionType();
			if (!reader.Action.Type.HasValue)
			{
				return null;
			}
			if (readAmount && !reader.Action.Type.Value.IsFoldOrCheck())
			{
				reader.Action.Amount = reader.Reader.SkipAfter('[').ReadDouble();
			}
			return reader.Action;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string ReadCards(StringReader reader)
		{
			if (reader.Previous == '[')
			{
				return reader.ReadUntil(']').RemoveChar(' ').RemoveChar(',');
			}
			return reader.SkipAfter('[').ReadUntil(']').RemoveChar(' ')
				.RemoveChar(',');
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FixSeatsIfNeed(HandParseResult result)
		{
			if (result.TableSize < 9)
			{
				if (result.PlayersParseData.Any((PlayerParsedData x) => x.SeatNmb == 3 || x.SeatNmb == 5 || x.SeatNmb == 8))
				{
					return;
				}
				foreach (PlayerParsedData player in result.PlayersParseData)
				{
					if (player.SeatNmb == 4)
					{
						player.SeatNmb = 3;
					}
					else if (player.SeatNmb == 6)
					{
						player.SeatNmb = 4;
					}
					else if (player.SeatNmb == 7)
					{
						player.SeatNmb = 5;
					}
					else if (player.SeatNmb == 9)
					{
						player.SeatNmb = 6;
					}
				}
			}
			if (result.TableSize == 9)
			{
				foreach (PlayerParsedData player in result.PlayersParseData)
				{
					if (player.SeatNmb == 9)
					{
						player.SeatNmb = 8;
					}
					else if (player.SeatNmb == 10)
					{
						player.SeatNmb = 9;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IHHParser Clone()
		{
			return new PacificParser();
		}
	}
}
