/*
 * Turns Winning Poker Network hand-history text into a full HandParseResult (Parse) or a lighter
 * HandLightParseResult (LightParse). Parse reads one WPNStrokesReader strictly in order: the
 * header with date, game number and tournament or cash-table details, the button seat, the seat
 * lines, then blind, ante and hero-card lines, street actions, and finally the summary with rake,
 * shown cards and winnings. BindPlayers links later per-player strokes to the PlayerParsedData
 * built from the seat lines, so those strokes update the same objects. The board handlers and the
 * action loop share the streetData local. LightParse reads the same header and seats, then
 * collects only action types without amounts.
 */
using Common;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace ZenreVex.ParseAndProcess
{
    public class WPNParser : IHHParser
    {
        #region
        /// <summary>
        /// Builds a new PlayerSeatReader on every call and delegates to it; returnPocket is passed
        /// through, and LightParse passes false.
        /// </summary>
        private PlayerParsedData GetPlayerOnSeat(StringReader r, bool returnPocket = true)
        {
            PlayerSeatReader playerReader = new PlayerSeatReader();
            return playerReader.ReadPlayerOnSeat(r, returnPocket);
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanParse(StringBuilder hh, List<string> strokes) => strokes[0].StartsWith("Game started at:") && strokes.Last(x => !string.IsNullOrWhiteSpace(x)).StartsWith("Game ended at");
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandParseResult Parse(StringBuilder hh, List<string> strokesArray)
        {
            HandParseResult result = new HandParseResult(Rooms.WinningPokerNetwork, hh);

            var strokes = new WPNStrokesReader(strokesArray, result);

            // The date sits after the fixed prefix and is read with the exact pattern yyyy/MM/dd
            // H:mm:ss, which accepts an hour written with one digit.
            result.DatePlayed = strokes.Current.Skip("Game started at: ".Length).ReadDateTime("yyyy/MM/dd H:mm:ss");

            // A "(Cap)" marker anywhere after the game number sets IsCap on the result.
            strokes.Next().Skip(9).ReadGameNumber().On("(Cap)", r => result.IsCap = true);

            // The text after the first '/' and the space that follows it must contain ", Table"
            // for the hand to count as a tournament; otherwise it is read as a cash table.
            if (strokes.Current.Skip(1).SkipAfter('/').SkipAfter(' ').ContainsNext(", Table"))
            {
                result.IsTourney = true;
                result.TournamentInfo = new TournamentInfoParsed();

                strokes.Current
                    .On("Jackpot Poker", a => result.TournamentInfo.IsSpinNGo = true)
                    .On("Hyper Turbo", a => result.TournamentInfo.SpeedType = TournamentSpeedTypes.SuperTurbo)
                    .On("-Max", r => r.MoveBack(6).ReadTableSize());

                if(strokes.Current.Next('$'))
                {
                    result.TableName = strokes.Current.ReadUntil(", ");
                    // ReadUntil moves past the table name, so the reader steps back by its length
                    // before it reads the buy-in from the same place.
                    strokes.Current.MoveBack(result.TableName.Length);

                    strokes.Current.Skip(1).ReadBuyin();

                    // A buy-in above 500 is discarded, and so is one whose value, followed by "
                    // GTD", appears in the stroke. For example, a buy-in read as 100 on a stroke
                    // that contains "100 GTD" leaves BuyIn null.
                    if(result.TournamentInfo.BuyIn > 500 || strokes.CurrentStroke.Contains($"{result.TournamentInfo.BuyIn} GTD"))
                        result.TournamentInfo.BuyIn = null;

                    result.TournamentInfo.Currency = Currencies.Dollar;

                    strokes.Current.SkipAfter("Table ").ReadTableNumber();
                }
                else
                {
                    strokes.Current.ReadTableNameUntil(',').Skip(", Table ".Length).ReadTableNumber();
                }
            }
            else
            {
                // For cash tables the name runs up to the last '(' on the stroke.
                result.TableName = strokes.Current.ReadUntil(strokes.CurrentStroke.LastIndexOf('('));
            }

            strokes.Next().Skip("Seat ".Length).ReadButtonSeatNumber();

            result.PlayersParseData = strokes.NextStartedWith("Seat ").Select(a => GetPlayerOnSeat(a, true)).ToList();
            strokes.BindPlayers(result.PlayersParseData);

            var heroPocketCards = new List<Card>();

            foreach (var playerStroke in strokes.PlayersStrokesUntilEnd())
            {
                // Antes are read only until the small blind is known; any ante line after the
                // small blind is ignored.
                if (result.Ante == null && result.SBAmount == null)
                    playerStroke.Reader.On("ante", r => r.Skip(2).ReadDouble(a => result.Ante = a));

                if (result.SBAmount == null)
                    playerStroke.Reader.On("small", r =>
                    {
                        r.Skip(8).ReadSBAmount();
                        playerStroke.Player.PostedSmallBlind = true;
                    });

                // The big blind is taken only after the small blind, so a "big" match can never
                // fill BBAmount first.
                if (result.BBAmount == null && result.SBAmount != null)
                    playerStroke.Reader.On("big", r =>
                    {
                        r.Skip(8).ReadBBAmount();
                        playerStroke.Player.PostedBigBlind = true;
                    });

                if (result.BBAmount != null)
                    playerStroke.Reader
                    .On("posts", r =>
                    {
                        var amount = r.Skip(2).ReadDouble();
                        // Once the blinds are known, an extra post is sorted by its amount with a
                        // tolerance of 1e-06. With SB 0.5 and BB 1, a post of 1 sets the big-blind
                        // flag, 0.5 sets the small-blind flag and 1.5 sets both.
                        if (amount.IsAlmostEqual((double)result.BBAmount, 1e-06))
                            playerStroke.Player.PostedBigBlindOutOfQueue = true;
                        else if (amount.IsAlmostEqual(result.SBAmount ?? 0d, 1e-06))
                            playerStroke.Player.PostedSmallBlindOutOfQueue = true;
                        else if (amount.IsAlmostEqual((double)result.BBAmount + (double)result.SBAmount, 1e-06))
                        {
                            playerStroke.Player.PostedBigBlindOutOfQueue = true;
                            playerStroke.Player.PostedSmallBlindOutOfQueue = true;
                        }
                    })
                    .On("received card: [", r =>
                    {
                        Card a = playerStroke.Reader.ReadCardTenAsDigit();

                        // A card that cannot be read is skipped, and the player is not marked as
                        // hero for it.
                        if (a == null)
                            return;

                        heroPocketCards.Add(a);

                        playerStroke.Player.IsHero = true;
                        result.HeroName = playerStroke.Player.Nickname;
                    });

                // The first real action (fold, raise, call, check or all-in) ends the blind
                // section.
                if (playerStroke.Skip(1).Reader.Next("folds") ||
                    playerStroke.Reader.Next("raises") ||
                    playerStroke.Reader.Next("calls") ||
                    playerStroke.Reader.Next("checks") ||
                    playerStroke.Reader.Next("allin"))
                {
                    // When no big blind has been seen yet, an all-in at this point is taken as the
                    // big blind, and its amount becomes BBAmount.
                    if (result.BBAmount == null && playerStroke.Reader.Next("allin"))
                    {
                        result.BBAmount = playerStroke.Reader.Skip(5).ReadDouble();
                        playerStroke.Player.PostedBigBlind = true;
                    }
                    else
                    {
                        // Any other action returns the reader to the start of the stroke before
                        // leaving the loop, so that the action loop below still sees it.
                        playerStroke.Reader.ReturnOnStart();
                        break;
                    }
                }
            }

            // Pocket cards are assigned only when at least two received cards were collected, and
            // they go to the first player flagged as hero.
            if (heroPocketCards.Count >= 2)
                result.PlayersParseData.First(x => x.IsHero).PocketCards = new PocketCards(heroPocketCards);

            var streetData = new StreetParsedData() {Street = Streets.Preflop };

            result.StreetsParseData.Add(streetData);

            // For an uncalled-bet stroke the amount is read, then the player name after it is
            // matched against the sorted players; if no player matches, the amount is dropped.
            strokes.OnStartsWith("Uncalled bet", r =>
            {
                r.Current.Skip(13).ReadDouble(a =>
                {
                    PlayerParsedData parsedData = r.Current.Skip(14).ReadPlayer(strokes.PlayersSorted);

                    if (parsedData == null)
                        return;

                    parsedData.ReturnedBet = a;
                });
            });

            // The turn handler is registered only inside the flop handler, and the river handler
            // only inside the turn handler, so the streets open strictly in order. Card text has
            // its spaces removed and "10" changed to "T". Each handler reassigns streetData, so
            // later actions are added to the newest street.
            strokes.OnStartsWith("*** F", r =>
            {
                streetData = result.AddNextStreet(r.Current.Skip(15).ReadUntil(']').Remove(" ").Replace("10", "T"));

                strokes.OnStartsWith("*** T", r1 =>
                {
                    streetData = result.AddNextStreet(r1.Current.Skip(15).SkipAfter('[').ReadUntil(']').Remove(" ").Replace("10", "T"));

                    strokes.OnStartsWith("*** R", r2 => streetData = result.AddNextStreet(r2.Current.Skip(16).SkipAfter('[').ReadUntil(']').Remove(" ").Replace("10", "T")));
                });
            });

            // Actions are collected until a stroke starting with "----"; strokes for which
            // GetPlayerAction returns null add nothing.
            foreach (var playerStroke in strokes.ActionStrokesUntil(r => r.Next("----")))
            {
                var action = GetPlayerAction(playerStroke);

                if (action != null && (action.IsAllin != true && action.Type == null && action.IsCapped != true))
                    continue;

                if (action != null)
                    streetData.AddAction(action);
            }

            // The stroke after the action section supplies the rake, read after a space that
            // follows a skip of five characters.
            strokes.Next().Skip(5).SkipAfter(' ').ReadRakeAfter(' ');

            bool foundWinner = false;

            foreach (var playerStroke in strokes.PlayersStrokesUntilEnd())
            {
                // A bracketed part of a summary stroke is taken as that player's shown cards.
                playerStroke.Reader.On('[', r => playerStroke.Player.PocketCards = PocketCards.TryParse(r.ReadUntil(']').Remove(" ").Replace("10", "T")));

                playerStroke.ReadPotWonAtSdAfter("Collects:");
                if (playerStroke.Reader.ContainsNext("Loses:"))
                {
                    // "Loses:" amounts are stored as negative AmountWon and "Wins:" amounts as
                    // positive; either one counts as finding a result.
                    playerStroke.Player.AmountWon = -playerStroke.Reader.SkipAfter(':').ReadDouble();
                    foundWinner = true;
                }
                else if (playerStroke.Reader.ContainsNext("Wins:"))
                {
                    playerStroke.Player.AmountWon = playerStroke.Reader.SkipAfter(':').ReadDouble();
                    foundWinner = true;
                }
            }

            // A summary with no "Wins:" or "Loses:" stroke makes the whole hand fail instead of
            // returning partial data.
            if (!foundWinner)
                throw new InvalidOperationException("Hand History is incomplete");

            return result;
        }

        private ActionParsedData GetPlayerAction(ActionStrokeReader playerStroke, bool includeAmount = true)
        {
            // Checks are made in order: all-in first, then caps, then an ordinary action type; an
            // unknown type returns null.
            if (playerStroke.Reader.Skip(1).Next("allin"))
            {
                playerStroke.Action.IsAllin = true;
            }
            else if (playerStroke.Reader.Next("caps"))
            {
                playerStroke.Action.IsAllin = false;
                playerStroke.Action.IsCapped = true;
            }
            else
            {
                playerStroke.Action.IsAllin = false;

                playerStroke.ReadActionType();

                if (playerStroke.Action.Type == null)
                    return null;
            }

            if (!includeAmount)
                return playerStroke.Action;

            // An amount is read after '(' for all-in and capped actions and for every type other
            // than fold or check.
            if (playerStroke.Action.IsAllin == true || playerStroke.Action.IsCapped != null || !playerStroke.Action.Type.Value.IsFoldOrCheck())
                playerStroke.Action.Amount = playerStroke.Reader.SkipAfter('(').ReadDouble();

            return playerStroke.Action;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHHParser Clone() => new WPNParser();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandLightParseResult LightParse(StringBuilder hh, List<string> strks)
        {
            HandLightParseResult result = new HandLightParseResult(Rooms.WinningPokerNetwork, hh);

            // This reader is built without a result, and the light result is filled directly here.
            var strokes = new WPNStrokesReader(strks);

            result.DatePlayed = strokes.First.Skip("Game started at: ".Length).ReadDateTime("yyyy/MM/dd H:mm:ss");
            // Calling Value on the game number throws if it cannot be read.
            result.GameNumber = strokes.Next().Skip(9).ReadLong().Value;

            var players = strokes.MoveNext().NextStartedWith("Seat ").Select(a => GetPlayerOnSeat(a, false)).ToList();
            strokes.BindPlayers(players);

            // Before the actions, a number of strokes is skipped that grows by two per seated
            // player: with 6 players that is 2 + 6 × 2 = 14. Actions are then read without amounts
            // until a "***" or "---" stroke, and null actions are removed.
            result.PlayersParseData = ParseHhHelper.GetPlayerLightParseData(strokes.Skip(2 + players.Count * 2)
                .ActionStrokesUntil(r => r.Next("***") || r.Next("---"))
                .Select(a => GetPlayerAction(a, false)).NotNull().ToList());

            return result;
        }
    }
}
