/*
 * Turns PokerStars-format hand history lines into parsed hand data. Parse walks the lines once, in
 * order, through a single StrokesReader cursor: the header line, the table line, the seat lines,
 * the blind and ante posts, the hero's hole cards, actions street by street, tournament showdown
 * results and the summary with winnings. Each step starts where the previous one left the cursor,
 * so reordering reads shifts every later offset. Board, run-it-twice and uncalled-bet lines are
 * handled by handlers registered before the action loop, and they change the street and flag that
 * loop uses. LightParse reads only the header, table, seats and preflop actions, and reuses
 * ReadPlayerOnSeat and ReadActionData.
 */
using Common;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// Keeps no fields, so one instance can parse any number of hands.
    /// </summary>
    public class PokerStarsParser : IHHParser
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanParse([NotNull] StringBuilder hh, [NotNull] List<string> strokes)
        {
            // Only the first line's prefix is checked; an empty line list makes the indexer throw.
            return strokes[0].StartsWith("PokerSt");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandParseResult Parse([NotNull] StringBuilder hh, [NotNull] List<string> ss)
        {
            var result = new HandParseResult(Rooms.PokerStars, hh);
            var strokes = new StrokesReader(ss, result);

            //if zoom table
            if (strokes.Current.Stroke[11] == 'Z')
            {
                result.IsZoom = true;
                // A 'Z' at position 11 marks a zoom header, whose hand number starts five
                // characters later than on a regular header.
                strokes.Current.Index += 16;
            }
            else
                strokes.Current.Index += 11;

            // The hand number must be readable, because .Value on a null result throws and aborts
            // the parse.
            result.GameNumber = strokes.Current.Skip(6).ReadLongFromCurrent().Value;
            // A 'T' two characters past the number marks a tournament; this cursor position is
            // also where the second zoom check looks.
            result.IsTourney = strokes.Current.Skip(2).Current == 'T';
            
            // The zoom marker can also follow the hand number; a 'T' five characters after it
            // still marks a tournament.
            if (strokes.Current.Current == 'Z')
            {
                result.IsZoom = true;
                if (strokes.Current.Skip(5).Current == 'T')
                    result.IsTourney = true;
            }

            // These flags come from text searches over the rest of the header line.
            result.IsOmaha = strokes.Current.ContainsNext("Omaha");
            result.IsCap = strokes.Current.ContainsNext("Cap ");
            result.IsLimit = strokes.Current.ContainsNext("'em Limit");
            
            if (result.IsTourney.Value)
            {
                result.TournamentInfo = new TournamentInfoParsed();
                // The tournament id sits twelve characters past the current position.
                result.TournamentInfo.TournamentId = strokes.Current.Skip(12).ReadIntFromCurrent().Value;
                
                if (strokes.Current.ContainsNext("Freeroll"))
                {
                    // Freerolls get zero buy-in and rake, and no tournament currency is read.
                    result.TournamentInfo.BuyIn = 0;
                    result.TournamentInfo.Rake = 0;
                }
                else
                {
                    result.TournamentInfo.Currency =
                        strokes.Current.Skip(2).ReadCurrencyFromStart();
                    result.TournamentInfo.BuyIn = strokes.Current.ReadDouble();

                    // An 'F' right after the amount or a following " SC" switches the tournament
                    // currency to points.
                    if (strokes.Current.Current == 'F' || strokes.Current.Next(" SC"))
                        result.TournamentInfo.Currency = Currencies.Points;

                    double rakeOrBounty;

                    // With one '+' the second amount is rake: "10+1" gives BuyIn 10, Rake 1. With
                    // two, the middle one is a bounty added to the buy-in: "5+5+1" gives Bounty 5,
                    // BuyIn 10, Rake 1. With no '+' the rake is left unset.
                    if (strokes.Current.SkipSpaces().Current == '+')
                    {
                        rakeOrBounty = strokes.Current.Skip(1).ReadDouble();
                        if (strokes.Current.SkipSpaces().Current == '+')
                        {
                            result.TournamentInfo.HasBounty = true;
                            result.TournamentInfo.Bounty = rakeOrBounty;
                            result.TournamentInfo.BuyIn += rakeOrBounty;
                            result.TournamentInfo.Rake =
                                strokes.Current.Skip(1).SkipSpaces().ReadDouble();
                        }
                        else
                            result.TournamentInfo.Rake = rakeOrBounty;
                    }
                }

                if (strokes.Current.ContainsNext("Match Round"))
                {
                    result.TournamentInfo.IsShootout = true;
                }


                // The tournament date follows the second '-' on the header line.
                result.DatePlayed =
                    strokes.Current.SkipAfter('-').SkipAfter('-').Skip(1).ReadDateTime("yyyy/MM/dd H:mm:ss");
            }
            else
            {
                // Cash games take the currency from the stakes after '(' and the date after the
                // last '-' on the line.
                result.Currency = strokes.Current.SkipAfter('(').ReadCurrencyFromStart();
                result.DatePlayed = strokes.Current.SkipTo(strokes.CurrentStroke.LastIndexOf('-')).Skip(1)
                    .ReadDateTime("yyyy/MM/dd H:mm:ss");
            }
            
            // A bracketed second date replaces the first one only if it parses.
            if (strokes.Current.SkipAfter('[').HasCurrent)
            {
                var endDate = strokes.Current.SkipSpaces().ReadDateTime("yyyy/MM/dd H:mm:ss");
                if (endDate != null)
                    result.DatePlayed = endDate;
            }

            // Moves to the table line and skips its seven-character prefix.
            strokes.Next().Skip(7);
            
            // Play money overrides whatever currency the header gave.
            if (strokes.Current.ContainsNext("Play Money"))
                result.Currency = Currencies.PlayMoney;

            if (result.IsTourney.Value)
            {
                // Tournament table names are split into the name before the space and a numeric
                // table number up to the closing quote.
                result.TableName = strokes.Current.ReadUntil(' ');
                result.TableNumber = StringExtensions.ToInt(strokes.Current.Skip(1).ReadUntil('\''));
            }
            else
                result.TableName = strokes.Current.ReadUntil('\'');
            
            // A further quote means the name itself held an apostrophe. For O'Brien, the first
            // read gives "O" and this appends "'Brien".
            if (strokes.Current.Skip(1).ContainsNext('\''))
            {
                result.TableName += "'" + strokes.Current.ReadUntil('\'');
                strokes.Current.Skip(1);
            }

            // The button seat number follows '#', after the table size.
            result.ButtonSeatNmb = strokes.Current.Skip(1).ReadTableSize().SkipAfter('#').ReadIntFromCurrent().Value;

            // The seat lines right after the table line become the player list, in order.
            result.PlayersParseData = strokes.NextStartedWith("Seat ")
                .ToList(x => ReadPlayerOnSeat(x, result.Currency.HasValue));

            // Binding lets later reads attribute a line to a player by the name that starts it.
            strokes.BindPlayers(result.PlayersParseData);

            // If a nickname itself contains "folded", the summary cannot tell folded lines by
            // text, so that check is later switched off.
            var allPlayersFolded = result.PlayersParseData.Any(x => x.Nickname.Contains("folded"));

            // Reads every player line before the first "*** " marker; Skip(2) steps over the ": "
            // after the name.
            foreach (var s in strokes.PlayersStrokesUntil(x => x.Stroke.StartsWith("*** ")))
            {
                s.Skip(2);

                // if it is ante or small blind or big blind
                if (s.Reader.Current == 'p')
                {
                    // Steps past "posts " to the blind or ante kind.
                    s.Reader.Skip(6);
                    
                    // The first ante, first small blind and first big blind set the hand's
                    // amounts. A big blind only counts once a small blind is known. Later posts in
                    // cash games are flagged as out of queue.
                    if (result.Ante == null && s.Reader.Next("the ante"))
                        result.Ante = s.Reader.Skip(9).ReadDouble();
                    else if (result.SBAmount == null && s.Reader.Next("small"))
                    {
                        result.SBAmount = s.Reader.Skip(12).ReadDouble();
                        s.Player.PostedSmallBlind = true;
                    }
                    else if (result.BBAmount == null && result.SBAmount != null && s.Reader.Next("big"))
                    {
                        result.BBAmount = s.Reader.Skip(10).ReadDouble();
                        s.Player.PostedBigBlind = true;
                    }
                    else if (result.BBAmount != null && !result.IsTourney.Value)
                    {
                        if (s.Reader.Next("small b")) s.Player.PostedSmallBlindOutOfQueue = true;
                        else if (s.Reader.Next("big b")) s.Player.PostedBigBlindOutOfQueue = true;
                        else if (s.Reader.Next("small &")) s.Player.PostedBigBlindOutOfQueue = s.Player.PostedSmallBlindOutOfQueue = true;
                    }
                }
            }


            // The hero is found by name after "Dealt to " and given the two bracketed cards. If no
            // seated player matches, no hero is set.
            if (strokes.MoveNext().CurrentStroke.StartsWith("Dealt to"))
            {
                var hero = strokes.Current.Skip(9).ReadPlayer(strokes.PlayersSorted);

                if (hero != null)
                {
                    hero.PocketCards = new PocketCards(new[] { strokes.Current.SkipAfter('[').ReadCard(), strokes.Current.Skip(1).ReadCard() });
                    hero.IsHero = true;
                    result.HeroName = hero.Nickname;
                }
            }

            // Preflop is always the first street. The board handlers below replace streetData, so
            // later actions go to the newest street.
            var streetData = new StreetParsedData { Street = Streets.Preflop };
            result.StreetsParseData.Add(streetData);

            // The run-it-twice handler registers its second-board handler only after the first
            // board is seen.
            strokes.OnStartsWith("*** FIRST RIVER ***", r =>
            {
                result.ContainsRunItTwice = true;
                // Both bracket groups of the line are joined, so the first board holds every card
                // shown on it.
                result.RunItTwiceFirstBoard = ReadRunItTwiceBoard(r.Current); //*** FIRST RIVER *** [Ks Kc 2h]

                strokes.OnStartsWith("*** SECOND RIVER ***", r1 =>
                {
                    result.RunItTwiceSecondBoard = ReadRunItTwiceBoard(r1.Current);
                });
            });

            //*** FLOP *** [4c 2c 6d] *** TURN *** [4c 2c 6d] [6h] *** RIVER *** [4c 2c 6d 6h] [Tc]
            strokes.OnStartsWith("*** F", r =>
            {
                // The flop cards are read from the first bracket and the spaces are removed: "[4c
                // 2c 6d]" gives "4c2c6d".
                streetData = result.AddNextStreet(
                    r.Current.Skip(14).ReadUntil(']').Remove(" "));

                strokes.OnStartsWith("*** T", r2 =>
                {
                    // The turn and river lines repeat the earlier board, so only the last bracket
                    // is read. From the turn line above this gives "6h".
                    streetData = result.AddNextStreet(
                        r2.Current.Skip(14).SkipAfter('[').ReadUntil(']').Remove(" "));

                    strokes.OnStartsWith("*** R", r3 =>
                    {
                        streetData = result.AddNextStreet(
                            r3.Current.Skip(15).SkipAfter('[').ReadUntil(']').Remove(" "));
                    });
                });
            });

            var actionsCompleted = false;
            // An uncalled bet is credited back to the named player. From then on the action loop
            // treats lines as possible shows rather than actions.
            strokes.OnStartsWith("Uncalled bet", r =>
            {
                r.Current.Skip(14).ReadDouble(x =>
                {
                    r.Current.Skip(14).ReadPlayer(strokes.PlayersSorted).ReturnedBet = x;
                });
                actionsCompleted = true;
            });

            // Action lines are read until the showdown or summary marker, and each line that
            // parses is added to the current street.
            foreach (var s in strokes.ActionStrokesUntil(x => x.Next("*** SHOW") || x.Next("*** SUM")))
            {
                // The start position is saved so a line that is not an action can be read again as
                // a show.
                var oldIndex = s.Reader.Index;

                //Reading actions
                ActionParsedData actionData = null;
                if (!actionsCompleted)
                {
                    actionData = ReadActionData(s, result.Currency.HasValue);
                    if (actionData != null)
                    {
                        streetData.AddAction(actionData);
                        continue;
                    }
                }

                if (actionsCompleted || actionData == null)
                {
                    // Two past the saved index steps over the ": " after the player name.
                    s.Reader.Index = oldIndex + 2;

                    // Skip(7) steps over "shows [". Cards are set only if both parse, and that
                    // ends action parsing for the rest of the hand.
                    if (s.Reader.Next("shows"))
                    {
                        Card card1 = s.Reader.Skip(7).ReadCard();
                        Card card2 = s.Reader.Skip(1).ReadCard();

                        if (card1 != null && card2 != null)
                        {
                            s.Player.PocketCards = new PocketCards(new[] { card1, card2 });
                            actionsCompleted = true;
                        }
                    }
                }
                
            }

            //Showdown results
            if (strokes.Current.Stroke.StartsWith("*** SHOW"))
            {
                // Showdown lines are read only for their tournament results: finishing places,
                // prizes, bounties and rebuys.
                foreach (var s in
                    strokes.MoveNext().PlayersStrokesUntil(x => x.Next("*** SUM")))
                {
                    s.Skip(1);
                    if (result.IsTourney.Value)
                    {
                        if (s.Reader.Next("fin"))
                        {
                            // Skips to the finishing place, then reads the prize only if text
                            // remains after the next 'd'.
                            s.Reader.Skip(27);
                            s.ReadTournamentPlace();
                            s.Reader.Skip(3).SkipAfter('d');

                            if (s.Reader.HasCurrent) s.ReadPrize();
                        }
                        else if (s.Reader.Next("wins the tournament"))
                        {
                            // The winner is given place 1 and marked as having left, with a prize
                            // read after "ives" when present.
                            s.Player.TournamentInfo.Place = 1;
                            s.Player.TournamentInfo.LeftTournament = true;
                            s.Reader.SkipAfter("ives");
                            if (s.Reader.HasCurrent) s.ReadPrize();
                        }
                        else if (s.Reader.Next("wins the"))
                        {
                            // Only "wins the" lines that mention an elimination bounty are read
                            // here.
                            if (s.Reader.ContainsNext("bounty for eliminating"))
                                s.Skip(9).ReadBounty();
                        }
                        else if (s.Reader.Next("re-buys and receives "))
                        {
                            s.Player.TournamentInfo.DidRebuy = true;
                            s.Player.TournamentInfo.RebuyAmount = s.Reader.Skip(30).SkipAfter("for ").ReadDouble();
                            // A rebuy more than 0.01 above the buy-in counts as double: with BuyIn
                            // 10, a rebuy of 20 sets DidDoubleRebuy.
                            if (s.Player.TournamentInfo.RebuyAmount > result.TournamentInfo.BuyIn + 0.01)
                                s.Player.TournamentInfo.DidDoubleRebuy = true;
                        }
                    }
                }
            }

            var foundSomeoneWonMoney = false;
            
            if (strokes.Current.Stroke.StartsWith("*** SUM"))
            {
                // The line after the summary marker carries the rake.
                strokes.Next().ReadRakeAfter("Rake ");

                foreach (var s in strokes.SkipUntil(x => x.StartsWith("Seat ")).StartedWith("Seat "))
                {
                    if (!allPlayersFolded && s.Stroke.Contains("folded"))
                        continue;

                    // Steps past "Seat N: " to the player name.
                    s.Skip(5).SkipAfter(':').Skip(1);
                    var player = s.ReadPlayer(strokes.PlayersSorted);

                    if (player != null)
                    {
                        s.Skip(1);

                        var oldIndex = s.Index;

                        //if player won this hand
                        if (s.SkipAfter("ected ").HasCurrent)
                        {
                            player.PotWonAtSd = player.PotWonAtSd + s.ReadDouble();
                            foundSomeoneWonMoney = true;
                        }
                        else
                        {
                            // Each probe runs from the saved position, because a failed SkipAfter
                            // leaves the reader at the end of the line.
                            s.Index = oldIndex;

                            //if player showed cards
                            if (s.SkipAfter("showed").HasCurrent)
                            {
                                // Cards read earlier from the shows lines are kept; summary cards
                                // only fill a gap.
                                player.PocketCards = player.PocketCards ?? PocketCards.FromCards(new[] { s.Skip(2).ReadCard(), s.Skip(1).ReadCard() });

                                s.Index = oldIndex;

                                if (s.SkipAfter("and won ").HasCurrent)
                                {
                                    foundSomeoneWonMoney = true;

                                    player.PotWonAtSd = player.PotWonAtSd + s.ReadDouble();

                                    // With run it twice, a second ", and won" amount is added to
                                    // the first.
                                    if (result.ContainsRunItTwice == true)
                                        if (s.SkipAfter(", and won").HasCurrent)
                                            player.PotWonAtSd = player.PotWonAtSd + s.ReadDouble();
                                }
                            }
                            else //if player mucked hand
                            {
                                s.Index = oldIndex;

                                // Mucked cards are recorded the same way when they are shown in
                                // brackets.
                                if (s.SkipAfter("mucked").HasCurrent)
                                    player.PocketCards = player.PocketCards ?? PocketCards.FromCards(new[] { s.Skip(2).ReadCard(), s.Skip(1).ReadCard() });
                            }
                        }
                    }
                }
            }

            // A hand in which nobody was seen collecting money is rejected as incomplete.
            if (!foundSomeoneWonMoney)
                throw new InvalidOperationException("Hand History is incomplete");

            result.CheckPlanetConverter();
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandLightParseResult LightParse([NotNull] StringBuilder hh, [NotNull] List<string> ss)
        {
            //NOTE: It is only intended for stats of player/villains from database and playermarkers

            #region Preparing properties

            var result = new HandLightParseResult(Rooms.PokerStars, hh);
            var strokes = new StrokesReader(ss);
            // LightParse reads the hand number after the first '#' past the room prefix, with no
            // zoom or tournament handling.
            result.GameNumber = strokes.Current.Skip(11).SkipAfter('#').ReadLong().Value;
            // The currency is judged from the character after the first '/' in the stakes.
            bool hasCurrency = strokes.Current.SkipAfter('/').Current.IsCurrencyChar();
            // Adding 2 to the last '-' skips "- " to reach the date.
            result.DatePlayed =
                strokes.Current.SkipTo(strokes.Current.Stroke.LastIndexOf('-') + 2)
                    .ReadDateTime("yyyy/MM/dd H:mm:ss");

            if (strokes.Current.SkipAfter('[').HasCurrent)
            {
                var endDate = strokes.Current.SkipSpaces().ReadDateTime("yyyy/MM/dd H:mm:ss");
                if (endDate != null)
                    result.DatePlayed = endDate;
            }

            //Table name
            string roomAbbreviation = null;

            // The text between the opening quote and the first '_' of the table name is tested as
            // a room abbreviation of fewer than six characters. If it matches, the room is changed
            // and the file format is kept as PokerStars.
            strokes.Next().SkipAfter('\'').ReadUntil('_', out roomAbbreviation);

            if (roomAbbreviation != null
                && roomAbbreviation.Length < 6
                && RoomsHelper.IsRoomAbbreviation(roomAbbreviation))
            {
                result.Room = RoomsHelper.RoomFromAbbreviation(roomAbbreviation);
                result.HhFormatRoom = Rooms.PokerStars;
            }

            //Players
            var playersParseData = strokes.NextStartedWith("Seat ").ToList(x => ReadPlayerOnSeat(x, hasCurrency, false));
            // Binding is needed before the preflop actions can be matched to players.
            strokes.BindPlayers(playersParseData);

            //PlayersActionsPF
            result.PlayersParseData =
                ParseHhHelper.GetPlayerLightParseData(
                    strokes.SkipAfter(x => x.StartsWith("*** HO"))
                        .ActionStrokesUntil(x => x.Next("*** "))
                        .Select(x => ReadActionData(x, hasCurrency, false))
                        .NotNull()
                        .ToList());
            #endregion

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayerParsedData ReadPlayerOnSeat([NotNull] StringReader reader, bool hasCurrency, bool readStacksize = true)
        {
            // Skip(5) steps over "Seat " to the seat number.
            PlayerParsedData pData = new PlayerParsedData
                        {
                            SeatNmb = reader.Skip(5).ReadInt().Value
                        };

            // The stack bracket is the last '(' at least ten characters before the line end. If it
            // is followed by 'm', the search moves further back. The nickname is everything before
            // that bracket.
            var indexOfLastBracket = reader.Stroke.LastIndexOf('(', reader.Stroke.Length - 10);

            if (reader.Stroke[indexOfLastBracket + 1] == 'm')
                indexOfLastBracket = reader.Stroke.LastIndexOf('(', indexOfLastBracket - 10);

            pData.Nickname = reader.Skip(2).ReadUntil(indexOfLastBracket - 1);

            // Stacks are read only when asked; LightParse skips them.
            if (readStacksize)
                pData.Stacksize = reader.Skip(2).ReadDouble();

            // Sitting-out status is taken from "out" or "is s" near the end of the line.
            if (reader.Skip(10).ContainsNext("out") || reader.ContainsNext("is s")) //is sitting out
                pData.IsSittingOut = true;

            return pData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReadRunItTwiceBoard(StringReader r)
        {
            return (r.Skip(16).SkipAfter('[').ReadUntil(']') + r.SkipAfter('[')
                .ReadUntil(']')).Remove(" ");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ActionParsedData ReadActionData(ActionStrokeReader s, bool hasCurrency, bool readAllinAmount = true)
        {
            // The action type comes from the characters after ": ". Unrecognised lines give null
            // so callers can treat them as something else.
            s.Action.Type = ParseHhHelper.ReadActionTypeByChars(s.Reader.Skip(2));

            //if action wasnt regognized
            if (s.Action.Type == null) return null;

            if (readAllinAmount)
            {
                // For raises the amount is the "to" total, found after the first 'o': "raises 2 to
                // 6" gives 6. Other actions except fold and check read the amount that follows.
                if (s.Action.Type == ActionTypes.Raise)
                    s.Action.Amount = s.Reader.SkipAfter('o').Skip(1).ReadDouble();
                else if (!s.Action.Type.Value.IsFoldOrCheck())
                    s.Action.Amount = s.Reader.Skip(1).ReadDouble();
            }

            // " and is" after the amount marks an all-in.
            s.Action.IsAllin = s.Reader.Next(" and is");

            return s.Action;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHHParser Clone()
        {
            // A fresh instance is enough, since the parser holds no state.
            return new PokerStarsParser();
        }
    }
}
