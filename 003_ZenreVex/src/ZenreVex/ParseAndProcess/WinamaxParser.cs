/*
 * Turns the lines of a Winamax hand history into a HandParseResult, or into a lighter
 * HandLightParseResult that holds only the game number, the date and per-player actions. Parse
 * moves one StrokesReader forward through the lines in a fixed order: the header, the table line,
 * the seats, the hero's cards, the blind and ante posts, the streets and their actions, and then
 * the summary with rake, shown cards and winnings. Each street header is looked for only after the
 * previous one has been found. ReadAction and ReadCardsString are shared by both parse paths.
 */
using System;
using Common;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public class WinamaxParser : IHHParser
    {
        /// <summary>
        /// Both Parse and LightParse read the hand date with this format, which uses a 24-hour hour
        /// with no leading zero.
        /// </summary>
        public const string DatePlayedFormat = "yyyy/MM/dd H:mm:ss";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanParse(StringBuilder hh, List<string> strokes)
        {
            // Only the first line is checked, and the raw builder is not used.
            return strokes[0].StartsWith("Winamax");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandParseResult Parse(StringBuilder hh, List<string> ss)
        {
            HandParseResult result = new HandParseResult(Rooms.Winamax, hh);
            StreetParsedData streetData;
            bool isBetOnStreetHappened;
            // The reader is given the result so that its Read helpers write straight into the
            // result's fields.
            StrokesReader strokes = new StrokesReader(ss, result);
            // Each On block runs only if its marker text appears in the header, and it sets a
            // flag. The chain then reads the game number after the hash and two dashes, the
            // currency just before the closing parenthesis, and the date after the next dash.
            strokes.Current.Skip(13)
                            .On("Go Fast", r => result.IsZoom = true)
                            .On("Omaha ", r => result.IsOmaha = true)
                            .On("Tournament", r =>
                            {
                                result.IsTourney = true;
                                r.SkipAfter("buyIn:")
                                    .ReadBuyin()
                                    .ReadTournamentCurrency()
                                    .SkipAfter('+')
                                    .Skip(1)
                                    .ReadTournamentRake();
                            })
                            .SkipAfter('#')
                            .SkipAfter('-')
                            .SkipAfter('-')
                            .ReadGameNumber()
                            .SkipAfter('(')
                            .SkipAfter(')').MoveBack(2)
                            .ReadCurrency()
                            .SkipAfter('-').Skip(1)
                            .ReadDatePlayed(DatePlayedFormat);
            strokes.Next().Skip(8);
            // IsTourney is nullable, and a null value is treated as a cash game.
            if (result.IsTourney ?? false)
            {
                // For a tournament, the table name is read up to the quote. The reader then goes
                // back to the line start to find the tournament id inside the parentheses and the
                // table number after the hash.
                strokes.Current.ReadTableNameUntil('\'').ReturnOnStart().Skip(8).SkipAfter('(').ReadTournamentId().SkipAfter('#');
                // A table number written as 0 followed by a quote is set directly and is not
                // parsed.
                if (strokes.Current.Next("0'"))
                    result.TableNumber = 0;
                else
                    strokes.Current.Skip(1).ReadTableNumber();
            }
            else
                strokes.Current.ReadTableNameUntil('\'');

            strokes.Current.Skip(1).ReadTableSize().SkipAfter('#').ReadButtonSeatNumber();

            // Every Seat line that follows becomes one player, with its stack read.
            result.PlayersParseData = strokes.NextStartedWith("Seat ")
                .ToList(a => ReadPlayerOnSeat(a));
            // Binding the players lets the later line readers match a line to its player by name.
            strokes.BindPlayers(result.PlayersParseData);
            result.IsAnonimousTable =
                result.PlayersParseData.Any(x => x.Nickname == "Incognito 1" ||
                                                 x.Nickname == "Incognito 2");

            // The hero line is optional. Without it, HeroName and every player's IsHero stay
            // unset.
            strokes.OnStartsWith("Dealt to", r =>
            {
                PlayerParsedData hero = r.Current.Skip(9).ReadPlayer(r.PlayersSorted);
                hero.IsHero = true;
                result.HeroName = hero.Nickname;
                hero.PocketCards = new PocketCards(ReadCardsString(r.Current.SkipAfter('[')));
            });

            // Covers the lines between the seats and the preflop header, and each line is tied to
            // its player.
            using (IEnumerator<PlayerStrokeReader> pl = strokes.MoveNext()
                                 .PlayersStrokesUntil(x => x.Next("*** PRE")).GetEnumerator())
            {
                while (pl.MoveNext())
                {
                    PlayerStrokeReader playerStroke = pl.Current;
                    // An ante is read only while neither the ante nor the small blind is known, so
                    // only ante lines that come before the small blind post are read.
                    if (!result.Ante.HasValue)
                        if (!result.SBAmount.HasValue)
                            playerStroke.Reader.On("ante", r => r.Skip(1).ReadAnte());

                    // The first big-blind post fixes BBAmount. After that, any line containing
                    // "big" or "small" counts as a blind posted out of turn.
                    if (!result.BBAmount.HasValue)
                        playerStroke.Reader
                            .On("posts small", r =>
                            {
                                r.Skip(7).ReadSBAmount();
                                playerStroke.Player.PostedSmallBlind = true;
                            })

                            .On("posts big", r =>
                            {
                                r.Skip(7).ReadBBAmount();
                                playerStroke.Player.PostedBigBlind = true;
                            });
                    else
                        playerStroke.Reader
                            .On("big", r => playerStroke.Player.PostedBigBlindOutOfQueue = true)
                            .On("small", r => playerStroke.Player.PostedSmallBlindOutOfQueue = true);
                }
            }

            //Preflop
            strokes.MoveNext();
            // The preflop street is always added, and actions go into it until the flop handler
            // replaces streetData.
            streetData = new StreetParsedData { Street = Streets.Preflop };
            isBetOnStreetHappened = false;

            result.StreetsParseData.Add(streetData);
            //Flop
            strokes.OnStartsWith("*** FLOP", r =>
            {
                // Each later street's cards come from its header line, and adding that street
                // resets the bet flag.
                streetData = result.AddNextStreet(ReadCardsString(r.Current.Skip(10).SkipAfter('[')), null);
                isBetOnStreetHappened = false;
                strokes.OnStartsWith("*** TURN", r1 =>
                {
                    // The turn header has two bracket groups, and the cards are taken from the
                    // second one.
                    streetData = result.AddNextStreet(ReadCardsString(r1.Current.Skip(10).SkipAfter('[').SkipAfter('[')), null);
                    isBetOnStreetHappened = false;
                    strokes.OnStartsWith("*** RIVER", r2 =>
                    {
                        streetData = result.AddNextStreet(ReadCardsString(r1.Current.Skip(10).SkipAfter('[').SkipAfter('[')), null);
                        isBetOnStreetHappened = false;
                    });
                });
            });
            // Actions are read until the show or summary header. Lines with no recognised action
            // type are skipped.
            foreach (ActionStrokeReader r in strokes.ActionStrokesUntil(
                a => a.Next("*** SHOW") || a.Next("*** SUM")))
            {
                ActionParsedData data = this.ReadAction(r);
                if (data == null)
                    continue;

                // A second bet on the same street is stored as a Raise. For example, "bets 2"
                // followed by "bets 6" on the flop gives Bet and then Raise.
                if (data.Type == ActionTypes.Bet)
                {
                    if (isBetOnStreetHappened)
                        data.Type = ActionTypes.Raise;
                    else
                        isBetOnStreetHappened = true;

                }
                streetData.AddAction(data);
            }

            // This flag is set only by a "won" line in the summary, and if no such line appears an
            // exception is thrown.
            bool isHhComplete = false;
            strokes.SkipAfter(x => x.StartsWith("*** SUM"));
            strokes.Current.ReadRakeAfter("Rake ");
            foreach (StringReader action in strokes.SkipUntil(x => x.StartsWith("Seat ")).StartedWith("Seat "))
            {
                int? seatNmb = action.Skip(5).ReadInt();
                if (seatNmb == null)
                    continue;

                PlayerParsedData player = result.PlayersParseData.First(x => x.SeatNmb == seatNmb.Value);

                if (player == null)
                    continue;

                // Shown cards fill a player's cards only when none are known yet, so the hero's
                // dealt cards are kept. Winnings are added, so several "won" lines for one seat
                // add up.
                action.On("[", r => { player.PocketCards = player.PocketCards ?? PocketCards.TryParse(ReadCardsString(r)); })
                    .On("won ", r =>
                    {
                        player.PotWonAtSd = player.PotWonAtSd + r.ReadDouble();
                        isHhComplete = true;
                    });
            }

            if (!isHhComplete)
                throw new InvalidOperationException("Hand History is incomplete");

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PlayerParsedData ReadPlayerOnSeat(StringReader reader, bool readStacksize = true)
        {
            return new PlayerSeatReader().ReadPlayerOnSeat(reader, readStacksize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ActionParsedData ReadAction(ActionStrokeReader reader, bool readAmount = true)
        {
            // Steps over the single character between the player name and the action word.
            reader.Reader.Skip(1);
            reader.ReadActionType();

            // A null result tells both callers to drop the line.
            if (reader.Action.Type == null)
                return null;

            if (readAmount)
            {
                // For a raise, the amount is the number after the next 'o' and one more character,
                // as in "to 4".
                if (reader.Action.Type == ActionTypes.Raise)
                {
                    reader.Action.Amount = reader.Reader.SkipAfter('o').Skip(1).ReadDouble(); //for some reason doubling raise in winamax
                }
                else if (!reader.Action.Type.Value.IsFoldOrCheck())
                {
                    // Bets and calls read their amount one character after the action word, and
                    // folds and checks have no amount.
                    reader.Action.Amount = reader.Reader.Skip(1).ReadDouble();
                }
            }
            // All-in is marked only when " and is" comes right after the amount.
            reader.Action.IsAllin = reader.Reader.Next(" and is");

            return reader.Action;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReadCardsString(StringReader reader)
        {
            // If the reader has just passed '[', commas are also removed. Otherwise it first skips
            // to the bracket and removes only spaces.
            if (reader.Previous == '[')
                return reader.ReadUntil(']').RemoveChar(' ').RemoveChar(',');
            else
                return reader.SkipAfter('[').ReadUntil(']').RemoveChar(' ');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandLightParseResult LightParse(StringBuilder hh, List<string> ss)
        {
            HandLightParseResult result = new HandLightParseResult(Rooms.Winamax, hh);
            StrokesReader strokes = new StrokesReader(ss);
            // The date is found after the last dash in the line by using LastIndexOf, not by
            // counting dashes.
            strokes.Current.SkipAfter('#')
                .SkipAfter('-')
                .SkipAfter('-')
                .ReadLong(x => result.GameNumber = x)
                .SkipTo(strokes.CurrentStroke.LastIndexOf("-", StringComparison.Ordinal))
                .Skip(1)
                .ReadDateTime(DatePlayedFormat, x => result.DatePlayed = x);

            // Two lines are skipped to reach the seats, and stacks are not read here.
            List<PlayerParsedData> players = strokes.Skip(2).StartedWith("Seat ").ToList(a => ReadPlayerOnSeat(a, false));
            strokes.BindPlayers(players);
            strokes.SkipAfter(x => x.StartsWith("*** PRE-FLOP"));

            // Only preflop actions are read, up to the next "*** " header, and with no amounts.
            result.PlayersParseData = ParseHhHelper.GetPlayerLightParseData(strokes.ActionStrokesUntil(a => a.Next("*** "))
                .Select(a => this.ReadAction(a, false)).NotNull().ToList());

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHHParser Clone()
        {
            // The parser keeps no fields, so a new instance is all a clone needs.
            return new WinamaxParser();
        }
    }
}
