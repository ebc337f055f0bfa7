/*
 * Turns PartyPoker-style hand-history text, given as a list of lines, into parsed hand data. Parse
 * moves a single StrokesReader cursor through the lines in the order the text is laid out: header
 * flags, currency, buy-in and date, then table, button, table size and seats, then blind posts,
 * hero cards, street markers and action lines to the end. It throws when no winning line was seen
 * unless IsDynamic is set. LightParse reads the same header layout but keeps only game number,
 * date, room, players and actions, without stacks or amounts. Both share ReadPlayerOnSeat,
 * ReadAction and DateFormat, and ReadCards turns a bracketed card list into one compact string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Common;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public partial class PartyPokerParser : IHHParser
    {
        /// <summary>
        /// Both parse paths join three pieces of the date line and match them against this pattern
        /// with the invariant culture, so day and month names must be English; a mismatch leaves
        /// DatePlayed unset instead of throwing.
        /// </summary>
        public const string DateFormat = "dddd, MMMM dd, HH:mm:ss yyyy";

        /// <summary>
        /// When true, Parse returns a hand that has no winning line instead of throwing; Clone
        /// keeps this setting.
        /// </summary>
        public bool IsDynamic { get; set; }

        public bool CanParse(StringBuilder hh, List<string> strokes)
        {
            // The header marker may sit on the first or the second line; the second is read only
            // when the first doesn't match.
            return strokes[0].StartsWith("***** Hand History for G")
               || strokes[1].StartsWith("***** Hand History for G");
        }

        public HandParseResult Parse(StringBuilder hh, List<string> ss)
        {
            var result = new HandParseResult(Rooms.PartyPoker, hh);
            // Every Current, Next and Skip call below moves this shared cursor forward, so the
            // reads must stay in the same order as the header lines.
            var strokes = new StrokesReader(ss, result);

            strokes.Current
                   .Skip(18)
                   .SkipAfter("for Game ")
                   .ReadGameNumber();
            strokes.Next().ReadCurrency();

            // Only a tournament id marker sets IsTourney here; otherwise it stays null, which the
            // later checks treat as false.
            if (strokes.Current.ContainsNext("Trny:", 50))
            {
                result.IsTourney = true;
                strokes.Current.SkipAfter("Trny:").ReadTournamentId();
            }

            // The limit, pot-limit and Omaha flags are set independently, so a line carrying none
            // of the markers leaves all three false.
            result.IsLimit = strokes.Current.ContainsNext("FL Texas", 30);
            result.IsPotLimit = strokes.Current.ContainsNext("PL Texas", 30);
            result.IsOmaha = strokes.Current.ContainsNext("Omaha", 30);

            result.IsZoom = strokes.Current.ContainsNext("fastforward", 40);

            // String.IndexOf with a count of 50 searches only the first 50 characters; a buy-in
            // marks the hand as a tournament even when no tournament id was found.
            if (strokes.Current.Stroke.IndexOf("Buy-in", 0, 50) != -1)
            {
                strokes.Current.SkipTo(5) //////$5.00 +
                       .SkipAfter('\'')
                       .SkipAfter(' ')
                       .ReadTournamentCurrency()
                       .ReadBuyin();
                result.IsTourney = true;
            }
            // Starting from the last '-' means dashes earlier on the line don't affect where the
            // date read begins.
            strokes.Current.SkipTo((strokes.CurrentStroke.LastIndexOf("-", StringComparison.Ordinal)))
                   .Skip(2); //skip white space between start and date

            DateTime date;
            // The three reads are concatenated into one string that must match DateFormat exactly;
            // any drift in the skips leaves the hand without a date.
            if (DateTime.TryParseExact(strokes.Current.ReadUntil(':') //day of week
                     + strokes.Current.ReadNext(7) // day+Month
                     + strokes.Current.SkipAfter(' ').SkipSpaces().ReadNext(4), //(:09:04 !!)year
                    DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                result.DatePlayed = date;
            }

            // The table line is laid out differently for tournaments and cash games.
            strokes.Skip(1);
            if (result.IsTourney ?? false)
            {
                result.TournamentInfo.IsDoubleOrNothing = strokes.Current.Stroke.Contains("Double or Nothing");
                if (strokes.Current.ContainsNext("Turbo"))
                {
                    result.TournamentInfo.SpeedType = TournamentSpeedTypes.Turbo;
                }

                // For tournaments the name is read after the first ')' and the table number after
                // '#'.
                strokes.Current.Skip(6).ReadTableNameAfter(')').SkipAfter('#').ReadTableNumber();
                // Each '.' not followed by a digit becomes ':', e.g. "Alpha.Beta 1.5" becomes
                // "Alpha:Beta 1.5"; the replacement keeps the length, so the loop bounds stay
                // valid while the name is edited.
                if (result.TableName.Contains('.'))
                {
                    for (int i = 0; i < result.TableName.Length - 1; i++)
                    {
                        if (result.TableName[i] == '.' && !result.TableName[i + 1].IsDigit())
                        {
                            result.TableName = result.TableName.Remove(i, 1).Insert(i, ":");
                        }
                    }
                }
            }
            else
            {
                strokes.Current.Skip(6);
                // A cash table name ends at '(' when the line has one, otherwise at the first
                // space.
                if (strokes.Current.ContainsNext('('))
                {
                    strokes.Current.ReadTableNameUntil('(');
                }
                else
                {
                    strokes.Current.ReadTableNameUntil(' ');
                }
            }

            // The next two lines give the button seat and the table size at fixed offsets; the
            // size is the number after '/'.
            strokes.Next().Skip(5).ReadButtonSeatNumber();

            //table size strike (8 max)
            strokes.Next().Skip(25).SkipAfter('/').ReadTableSize();

            // Each consecutive line starting with "Seat " becomes a player; binding them lets
            // later reads find nicknames at the start of action lines.
            result.PlayersParseData = strokes.NextStartedWith("Seat ").ToList(a => ReadPlayerOnSeat(a));
            strokes.BindPlayers(result.PlayersParseData);

            if (result.IsTourney.HasValue && result.IsTourney.Value)
            {
                // Spaces are removed from the parenthesised part, then one separator character is
                // skipped between amounts. Values set here stop the post lines below from
                // overwriting them, since those only fill amounts that are still null.
                strokes.OnStartsWith("Blinds-Antes", r =>
                {
                    var reader = new StringReader(r.Current.SkipAfter('(').ReadUntil(')').RemoveSpaces(), result);

                    reader.ReadSBAmount().Skip(1).ReadBBAmount().Skip(1).ReadAnte();
                });
                strokes.OnStartsWith("Blinds(", r =>
                {
                    var reader = new StringReader(r.Current.SkipAfter('(').ReadUntil(')').RemoveSpaces(), result);

                    reader.ReadSBAmount().Skip(1).ReadBBAmount();
                });
            }

            // Pre-deal lines are scanned per player up to "** Dealing"; after one character is
            // skipped, only a 'p' at the cursor is handled and every other line is ignored.
            foreach (var playerData in strokes.PlayersStrokesUntil(a => a.Next("** Dealing")))
            {
                playerData.Reader.Skip(1);
                switch (playerData.Reader.Current)
                {
                    case 'p':
                        {
                            playerData.Reader.Skip(6);
                            // The first ante, small blind and big blind post each set the hand's
                            // amount once; the fixed skips step over the wording before each
                            // number.
                            if (result.Ante == null && playerData.Reader.Next("ante"))
                            {
                                result.Ante = playerData.Reader.Skip(6).ReadDouble();
                            }
                            else if (result.SBAmount == null && playerData.Reader.Next("small"))
                            {
                                result.SBAmount = playerData.Reader.Skip(13).ReadDouble();
                                playerData.Player.PostedSmallBlind = true;
                            }
                            else if (result.BBAmount == null && playerData.Reader.Next("big"))
                            {
                                result.BBAmount = playerData.Reader.Skip(11).ReadDouble();
                                playerData.Player.PostedBigBlind = true;
                            }
                            else if (!(result.IsTourney ?? false))//On other game types hand parses when current street ends to next street
                            {
                                // In cash games a blind posted once the big blind amount is known
                                // is recorded as out of queue instead of changing the hand's blind
                                // amounts.
                                if (result.BBAmount != null)
                                {
                                    if (playerData.Reader.Next("big blind"))
                                    {
                                        playerData.Player.PostedBigBlindOutOfQueue = true;
                                    }
                                    else if (playerData.Reader.Next("small blind"))
                                    {
                                        playerData.Player.PostedSmallBlindOutOfQueue = true;
                                    }
                                    // The search starts past the nickname, so a nickname
                                    // containing "+ dead" isn't matched.
                                    if (playerData.Reader.Stroke.IndexOf("+ dead", playerData.Player.Nickname.Length + 5, StringComparison.Ordinal) != -1)
                                    {
                                        playerData.Player.PostedSmallBlindOutOfQueue = true;
                                    }
                                }
                            }
                            break;
                        }
                }
            }
            strokes.MoveNext();
            // Skip(9) steps over "Dealt to " to read the hero's name, and the cards come from the
            // following bracket.
            if (strokes.Current.Next("Dealt to"))
            {
                strokes.Current.Skip(9).ReadHeroPlayer(strokes.PlayersSorted).PocketCards =
                    new PocketCards(ReadCards(strokes.Current.SkipAfter('[')));
            }

            // Actions seen before any board card are added to this preflop entry.
            var streetData = new StreetParsedData { Street = Streets.Preflop };
            result.StreetsParseData.Add(streetData);

            // The handlers are nested, so a turn is only looked for after a flop and a river only
            // after a turn; each one reassigns the captured streetData, which is where the action
            // loop adds its actions.
            strokes.OnStartsWith("** Dealing F", r =>
            {
                streetData = result.AddNextStreet(ReadCards(r.Current.Skip(15).SkipAfter('[')), null);

                strokes.OnStartsWith("** Dealing T", r1 =>
                {
                    streetData = result.AddNextStreet(ReadCards(r1.Current.Skip(15).SkipAfter('[')), null);
                    strokes.OnStartsWith("** Dealing R", r2 =>
                    {
                        streetData = result.AddNextStreet(ReadCards(r1.Current.Skip(16).SkipAfter('[')),
                            null);
                    });
                });
            });

            // Set by any "wins" line and checked after the loop.
            var isWinnerFound = false;
            foreach (StringReader actionStroke in strokes.NextStrokesUntilEnd())
            {
                PlayerParsedData player;
                if ((player = actionStroke.ReadPlayer(strokes.PlayersSorted)) != null)
                {
                    // The checks are chained with &&, so the first match handles the line and the
                    // rest, including action parsing, are skipped. Shown cards keep the first
                    // value found, and winnings from several "wins" lines add up in PotWonAtSd.
                    if (!actionStroke.Contains("doesn't show", r => player.PocketCards = player.PocketCards ?? PocketCards.TryParse(ReadCards(r))) &&
                        !actionStroke.Contains("shows", r => player.PocketCards = player.PocketCards ?? PocketCards.TryParse(ReadCards(r))) &&
                        !actionStroke.Contains("wins", r =>
                        {
                            player.PotWonAtSd += r.ReadDouble();
                            isWinnerFound = true;
                        }) &&
                        !actionStroke.Contains("finished in ", r =>
                        {
                            player.TournamentInfo.LeftTournament = true;
                            player.TournamentInfo.Place = r.ReadInt();
                            actionStroke.Contains("and received", r1 => player.TournamentInfo.AddPrize(r1.ReadDouble()));
                        }))
                    {
                        // ReadAction returns null for lines with no recognised action type, and
                        // those are dropped.
                        var action = ReadAction(new ActionStrokeReader(player, actionStroke));
                        if (action != null)
                        {
                            streetData.AddAction(action);
                        }
                    }
                }
                else if (actionStroke.Next("Player"))
                {
                    // Lines starting with "Player" name the player after seven characters and are
                    // used only for finishing place and prize.
                    if ((player = actionStroke.Skip(7).ReadPlayer(strokes.PlayersSorted)) != null)
                    {
                        actionStroke.On("finished in ", r =>
                        {
                            player.TournamentInfo.LeftTournament = true;
                            player.TournamentInfo.Place = r.ReadInt();
                            actionStroke.Contains("and received", r1 => player.TournamentInfo.AddPrize(r1.ReadDouble()));
                        });
                    }
                }
            }

            if (!isWinnerFound && !IsDynamic)
            {
                throw new InvalidOperationException("Hand history is incomplete (no winner found)");
            }

            result.CheckPlanetConverter();

            return result;
        }

        public HandLightParseResult LightParse(StringBuilder hh, List<string> ss)
        {
            var result = new HandLightParseResult(Rooms.PartyPoker, hh);
            var strokes = new StrokesReader(ss);

            // Value throws InvalidOperationException when no number can be read, so a malformed
            // first line fails the whole light parse.
            result.GameNumber = strokes.Current.Skip(18).SkipAfter("for Game ").ReadLong().Value;
            // Unlike Parse, a single skip plus SkipSpaces tolerates any number of spaces after the
            // dash.
            strokes.Next().SkipTo((strokes.CurrentStroke.LastIndexOf("-", StringComparison.Ordinal)))
                   .Skip(1) //skip white space between start and date
                   .SkipSpaces();

            DateTime date;
            if (DateTime.TryParseExact(strokes.Current.ReadUntil(':') //day of week
                                     + strokes.Current.ReadNext(7) // day+Month
                                     + strokes.Current.SkipAfter(' ').SkipSpaces().ReadNext(4), //(:09:04 !!)year
                    DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                result.DatePlayed = date;
            }

            string roomAbbreviation = null;
            // Text after the first space up to '_' may be a room abbreviation; if it is shorter
            // than six characters and recognised, Room comes from it while HhFormatRoom records
            // the PartyPoker text layout.
            strokes.Next().SkipAfter(' ').ReadUntil('_', out roomAbbreviation);
            if (roomAbbreviation != null && roomAbbreviation.Length < 6 && roomAbbreviation.IsRoomAbbreviation())
            {
                result.Room = roomAbbreviation.RoomFromAbbreviation();
                result.HhFormatRoom = Rooms.PartyPoker;
            }

            // Seat lines are read here without stack sizes.
            var players = strokes.Skip(2).SkipUntil(x => x.StartsWith("Seat ")).StartedWith("Seat ").ToList(a => ReadPlayerOnSeat(a, false));
            strokes.BindPlayers(players);

            // Actions run from after the first "** Dealing" line up to a line starting with "***
            // "; amounts aren't read, and lines yielding no action are dropped.
            result.PlayersParseData = ParseHhHelper.GetPlayerLightParseData(
                strokes.SkipAfter(x => x.StartsWith("** Dealing"))
                 .ActionStrokesUntil(r => r.Next("*** "))
                 .Select(a => ReadAction(a, false)).NotNull().ToList());

            return result;
        }

        public PlayerParsedData ReadPlayerOnSeat(StringReader reader, bool readStacksize = true)
        {
            return new PlayerSeatReader().ReadPlayerOnSeat(reader, readStacksize);
        }

        protected ActionParsedData ReadAction(ActionStrokeReader reader, bool readAmount = true)
        {
            // An all-in line is detected before any type is read, so it carries no type; otherwise
            // IsAllin is explicitly set to false and the type is read.
            if (reader.Reader.Skip(1).Next("is all-In"))
            {
                reader.Action.IsAllin = true;
            }
            else
            {
                reader.Action.IsAllin = false;
                reader.ReadActionType();
            }
            if (reader.Action.Type == null && !(reader.Action.IsAllin ?? false))
            {
                return null;
            }
            // An amount is read after the first '[' for all-ins and for any action other than a
            // fold or a check; light parses read none.
            if (readAmount && ((reader.Action.IsAllin ?? false) || !(reader.Action.Type?.IsFoldOrCheck() ?? false)))
            {
                reader.Action.Amount = reader.Reader.SkipAfter('[').ReadDouble();
            }
            return reader.Action;
        }

        private string ReadCards(StringReader a)
        {
            // If the reader already stands just past '[' it reads straight to ']'; otherwise it
            // first skips past '['. Spaces and commas are stripped, so "[ Ah, Kd ]" becomes
            // "AhKd".
            if (a.Previous == '[')
            {
                return a.ReadUntil(']').RemoveChar(' ').RemoveChar(',');
            }

            return a.SkipAfter('[').ReadUntil(']').RemoveChar(' ').RemoveChar(',');
        }

        public IHHParser Clone()
        {
            // The copy keeps the IsDynamic setting.
            return new PartyPokerParser(IsDynamic);
        }
    }
}
