/*
 * Turns iPoker XML hand histories into parse results: Parse builds a full HandParseResult, and
 * LightParse builds preflop-only player statistics. Both first normalise the text with
 * ReformatHandHistory, and both read the hand's rounds by their "no" attribute. Round 0 holds
 * blinds and antes, round 1 holds preflop actions and hole cards, and rounds 2, 3 and 4 hold the
 * flop, turn and river. Parse resets and then fills the instance fields Hh, Result and
 * _playersByNickname, which the private helpers read. An instance therefore handles one hand at a
 * time, and Clone supplies a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public class IPokerParser : IHHParser
    {
        /// <summary>
        /// Working copy of the hand text; CanParse, Parse, LightParse and ReformatHandHistory all
        /// overwrite it.
        /// </summary>
        private string _hh;
        private HandParseResult Result;
        /// <summary>
        /// Nickname index used by PlayerWithAction; it is cleared at the start of each Parse and
        /// filled while players are read, so Add throws on a duplicate nickname.
        /// </summary>
        private Dictionary<string, PlayerParsedData> _playersByNickname = new Dictionary<string, PlayerParsedData>();
        public string Hh { get => _hh; set => _hh = value; }
        /// <summary>
        /// Only usable after Parse assigns Result.PlayersParseData; GetPlayerOnBB depends on it.
        /// </summary>
        private List<PlayerParsedData> Players => Result.PlayersParseData;

        #region PublicMethods

        public bool CanParse(StringBuilder hh, List<string> strokes)
        {
            // Also stores the text in Hh, so calling this changes parser state.
            Hh = hh.ToString();
            return Hh.StartsWith("<");
        }

        public HandParseResult Parse(StringBuilder hh, List<string> strokes)
        {
            Result = new HandParseResult(Rooms.IPoker, hh);
            _playersByNickname.Clear();

            Hh = hh.ToString();
            // Must run before XDocument.Parse, which then looks for an element named root.
            ReformatHandHistory();

            var root = XDocument.Parse(Hh).Element("root");
            // The general element sits either directly under root or inside a session element.
            var generalElement = root.Element("general") ?? root.Element("session").Element("general");
            var subGameType = generalElement.Element("gametype").Value;
            // Omaha hands return at once, with nothing besides IsOmaha filled in.
            Result.IsOmaha = subGameType.StartsWith("Omaha");

            if (Result.IsOmaha == true)
            {
                return Result;
            }

            // A "Holdem L" prefix means limit, while "PL" anywhere in the game type means pot
            // limit.
            Result.IsLimit = subGameType.StartsWith("Holdem L");
            Result.IsPotLimit = subGameType.Contains("PL");
            // A hand counts as a tournament exactly when a tournamentcurrency element is present.
            Result.IsTourney = generalElement.Element("tournamentcurrency") != null;
            Result.HeroName = generalElement.Element("nickname").Value;
            Result.TableSize = null;

            var gameElement = root.Element("game") ?? root.Element("session").Element("game");
            Result.GameNumber = Convert.ToInt64(gameElement.Attribute("gamecode").Value);
            Result.TableName = generalElement.Element("tablename").Value;
            // "(Fun)" tables are play money; otherwise an unrecognised or missing tablecurrency
            // leaves Currency as HandParseResult set it.
            if (Result.TableName.Contains("(Fun)"))
            {
                Result.Currency = Currencies.PlayMoney;
            }
            else
            {
                switch (generalElement.Element("tablecurrency")?.Value)
                {
                    case "EUR": Result.Currency = Currencies.Euro; break;
                    case "USD": Result.Currency = Currencies.Dollar; break;
                    case "GBP": Result.Currency = Currencies.Pound; break;
                }
            }

            if (Result.IsTourney == true)
            {
                string buyin = generalElement.Element("buyin").Value;
                // A "Token" buy-in carries no amount, so the totalbuyin value is used instead.
                if (buyin == "Token")
                {
                    buyin = generalElement.Element("totalbuyin").Value;
                }

                // BuyIn is the number ReadDouble takes from the buy-in string, and Rake is the one
                // read with the "+" marker. Currency comes from the first character, so the string
                // must begin with a currency symbol.
                Result.TournamentInfo = new TournamentInfoParsed()
                {
                    BuyIn = buyin.ReadDouble(),
                    Rake = buyin.ReadDouble("+"),
                    Currency = buyin.Substring(0, 1).ReadCurrency(),
                    IsDoubleOrNothing = Result.TableName.Contains("Double Or Nothing") || Result.TableName.Contains("Double Up"),
                    SpeedType = Result.TableName.Contains("Turbo") ? TournamentSpeedTypes.Turbo : (TournamentSpeedTypes?) null,
                };
            }

            // A tournament keeps the text after the last comma, so "Sit, 123456" becomes "123456".
            // A cash game keeps the text before the first comma, so "Alpha, 6-max" becomes
            // "Alpha". With no comma, only the first word is kept.
            if (Result.TableName.Contains(","))
            {
                if (Result.IsTourney == true)
                {
                    Result.TableName = Result.TableName.FromLastToEnd(",").Trim();
                }
                else
                {
                    Result.TableName = Result.TableName.Substring(0, Result.TableName.IndexOf(",", StringComparison.Ordinal)).Trim();
                }
            }
            else if (Result.TableName.Contains(" "))
            {
                Result.TableName = Result.TableName.Substring(0, Result.TableName.IndexOf(" ", StringComparison.Ordinal));
            }
            if (Result.IsTourney == true)
            {
                // The trimmed tournament table name must be all digits, or int.Parse throws.
                Result.TournamentInfo.TournamentId = int.Parse(Result.TableName);
            }

            Result.IsZoom = Result.TableName.StartsWith("Speed");
            var generalElement2 = gameElement.Element("general");
            string dateLogFormat = null;
            // When startdate is missing, the local current time is used; the format that matched
            // is returned but not read afterwards.
            Result.DatePlayed = generalElement2.Element("startdate") != null ? ParseDate(generalElement2.Element("startdate").Value, out dateLogFormat) : DateTime.Now;

            // The flag is false only when the hand's date falls inside the configured window, from
            // the start date to the end date, with a null end leaving the window open. Without a
            // configured start date it is always true.
            if (Result.DatePlayed.HasValue && ConfigCustomOptions.I.IPokerAmountWonExcludesReturnedBetStartDate.HasValue)
            {
                Result.PotWonIncludesReturnedBet = !(ConfigCustomOptions.I.IPokerAmountWonExcludesReturnedBetStartDate <= Result.DatePlayed.Value
                    && Result.DatePlayed.Value <= (ConfigCustomOptions.I.IPokerAmountWonExcludesReturnedBetEndDate ?? DateTime.MaxValue));
            }
            else
            {
                Result.PotWonIncludesReturnedBet = true;
            }

            var players = generalElement2.Element("players");

            Result.PlayersParseData = new List<PlayerParsedData>();
            bool isThereHero = false;

            foreach (var playerElement in players.Elements("player"))
            {
                // Cash-game players start as sitting out and are cleared below once they appear in
                // round 1; tournament players start as active.
                var playerData = new PlayerParsedData { IsSittingOut = Result.IsTourney == false };
                Players.Add(playerData);
                foreach (var attr in playerElement.Attributes())
                {
                    switch (attr.Name.ToString())
                    {
                        case "seat":
                            playerData.SeatNmb = attr.Value.ToInt();
                            break;
                        case "name":
                            playerData.Nickname = attr.Value;
                            // A player element without a name attribute is never indexed, so a
                            // later PlayerWithAction for that player throws.
                            _playersByNickname.Add(playerData.Nickname, playerData);
                            if (playerData.Nickname == Result.HeroName)
                            {
                                isThereHero = true;
                                playerData.IsHero = true;
                            }
                            break;
                        case "chips":
                            playerData.Stacksize = attr.Value.ReadDouble();
                            break;
                        case "win":
                            // The "win" amount is added to the player's showdown winnings.
                            playerData.PotWonAtSd += attr.Value.ReadDouble();
                            break;
                        case "dealer":
                            if (attr.Value == "1")
                            {
                                // The seat is looked up on the same element, so attribute order
                                // does not matter; First throws if the dealer has no seat
                                // attribute.
                                Result.ButtonSeatNmb = playerElement.Attributes().First(x => x.Name.ToString() == "seat").Value.ToInt();
                            }
                            break;
                    }
                }
            }

            if (isThereHero == false)
            {
                // The hero is dropped when no seated player carries the hero's nickname.
                Result.HeroName = null;
            }
            
            var rounds = gameElement.Elements("round").ToList();

            // Round 1 must exist; a null here fails on the loops below.
            var roundNode = GetRoundNode(rounds, "1");
            
            //before starting of hand history all players are sitting out
            foreach (var actionNode in roundNode.Elements("action"))
            {
                PlayerWithAction(actionNode).IsSittingOut = false;
            }

            foreach (var cardsNode in roundNode.Elements("cards"))
            {
                var player = PlayerWithAction(cardsNode);
                player.IsSittingOut = false;
                // Hidden cards, marked with "X" or "[", are skipped, but the player is still
                // counted as in the hand.
                if (cardsNode.Value.StartsWith("X") == false && cardsNode.Value.StartsWith("[") == false) //  X Card or X X Cards
                {
                    PocketCards pocketCards = null;
                    // Cards that ReadCards or PocketCards cannot handle leave the player with null
                    // pocket cards rather than failing the hand.
                    try
                    {
                        var cards = ReadCards(cardsNode.Value);
                        if (cards != null)
                        {
                            pocketCards = new PocketCards(cards);
                        }
                    }
                    catch
                    {
                        pocketCards = null;
                    }
                    player.PocketCards = pocketCards;
                }
            }

            Result.StreetsParseData = new List<StreetParsedData>();
            var preflop = new StreetParsedData
            {
                Street = Streets.Preflop,
                Actions = GetActions(roundNode, Streets.Preflop).ToList()
            };
            Result.StreetsParseData.Add(preflop);

            // Checked before the later streets are read, because only preflop activity and round 0
            // decide whether the hero is kept.
            bool isHeroAnyActionInPreflop = Result.HeroName != null && preflop.Actions.Any(x => x.Nickname == Result.HeroName);

            // The board accumulates: each street receives the previous board and appends its own
            // cards.
            string board = null;

            var flopNode = GetRoundNode(rounds, "2");
            StreetParsedData tempStreet;
            if (flopNode != null)
            {
                Result.StreetsParseData.Add(tempStreet = ParseStreetNode(flopNode, Streets.Flop, board));
                board = tempStreet.Board;
            }

            var turnRiverNode = GetRoundNode(rounds, "3");
            if (turnRiverNode != null)
            {
                Result.StreetsParseData.Add(tempStreet = ParseStreetNode(turnRiverNode, Streets.Turn, board));
                board = tempStreet.Board;
            }


            var riverNode = GetRoundNode(rounds, "4");
            if (riverNode != null)
            {
                Result.StreetsParseData.Add(ParseStreetNode(riverNode, Streets.River, board));
            }

            bool postedOutOfTurnBB = false;
            bool postedBB = false;
            bool isThereHeroAction = false;

            // Round 0 carries the antes and blinds and must be present.
            var actions0 = GetRoundNode(rounds, "0");

            foreach (var actionNode in actions0.Elements("action"))
            {
                string type = actionNode.Attribute("type").Value;
                if (isThereHeroAction == false)
                {
                    if (actionNode.Attribute("player").Value == Result.HeroName)
                    {
                        isThereHeroAction = true;
                    }
                }
                // Type 15 is an ante, and only the first one sets the hand's ante.
                if (Result.Ante == null && type == "15")
                {
                    Result.Ante = actionNode.Attribute("sum").Value.ReadDouble();
                }
                else if (type == "1") //blind
                {
                    // Type 1 is a small blind; the first one fixes SBAmount.
                    PlayerWithAction(actionNode).PostedSmallBlind = true;
                    if (Result.SBAmount == null)
                    {
                        Result.SBAmount = actionNode.Attribute("sum").Value.ReadDouble();
                    }
                }
                else if (type == "2") //posted big blind
                {
                    // A second big-blind post in the same hand means someone posted out of turn;
                    // this is resolved after the loop.
                    if (postedBB == true)
                    {
                        postedOutOfTurnBB = true;
                    }
                    postedBB = true;
                    var playerBB = PlayerWithAction(actionNode);
                    playerBB.PostedBigBlind = true;
                    if (Result.BBAmount == null)
                    {
                        Result.BBAmount = actionNode.Attribute("sum").Value.ReadDouble();
                    }

                    // With SB 0.5 and BB 1, a post of 1.5 equals both blinds, so that player is
                    // marked as posting both out of queue rather than as the regular big blind.
                    if (Result.SBAmount > 0 && Result.BBAmount > 0)
                    {
                        double totalBB = actionNode.Attribute("sum").Value.ReadDouble();
                        double blinds = (Result.SBAmount ?? 0) + (double) Result.BBAmount;
                        if (totalBB.IsAlmostEqual(blinds, 1e-06))
                        {
                            // 2 blinds posted for 1 players
                            playerBB.PostedBigBlindOutOfQueue = true;
                            playerBB.PostedSmallBlindOutOfQueue = true;
                            playerBB.PostedBigBlind = false;
                            playerBB.PostedSmallBlind = false;
                        }
                    }
                }
            }

            if (Result.IsTourney != true)
            {
                // In cash games, players still flagged as sitting out are removed. When the flag
                // is null, a player is removed only if they neither posted the big blind nor acted
                // on any street.
                Players.RemoveAll(x => x.IsSittingOut ?? (x.PostedBigBlind == false && !Result.StreetsParseData.SelectMany(y => y.Actions).Any(y => y.Nickname == x.Nickname))); //remove not played (sitting out) players in cash games
            }

            if (postedOutOfTurnBB == true)
            {
                // When several big blinds were posted, only the player in the big-blind position
                // keeps the regular flag, and every other poster becomes an out-of-queue poster.
                var playerOnBB = GetPlayerOnBB();
                Players.Where(x => x.PostedBigBlind == true && x != playerOnBB).ForEach(x =>
                {
                    x.PostedBigBlind = false;
                    x.PostedBigBlindOutOfQueue = true;
                    x.PostedSmallBlind = false;
                });
            }

            // The hero is kept only when they acted in round 0 or preflop.
            Result.HeroName = isThereHeroAction || isHeroAnyActionInPreflop ? Result.HeroName : null;

            return Result;
        }

        public HandLightParseResult LightParse(StringBuilder hh, List<string> strokes)
        {
            Hh = hh.ToString();
            var result = new HandLightParseResult { HH = hh, Room = Rooms.IPoker };
            ReformatHandHistory();

            // Reads the first gamecode attribute by plain text search; a zero value is rejected.
            result.GameNumber = Convert.ToInt64(Hh.BetweenFirstAndNext("gamecode=\"", "\""));
            if (result.GameNumber == 0)
            {
                throw new InvalidDataException("GameNumber == 0");
            }
            var players = new Dictionary<string, PlayerLightParseData>();
            string dateLogFormat = null;

            // The search starts at "<game ", so the game's own startdate is used rather than one
            // found earlier in the session.
            result.DatePlayed = ParseDate(Hh.BetweenFirstAndNext("<startdate>", "</", Hh.IndexOf("<game ", StringComparison.Ordinal)), out dateLogFormat);

            bool wasRaise = false;

            // Only the round 1 fragment is wrapped and parsed as XML; the rest of the document is
            // never loaded.
            var root = XDocument.Parse(Hh.BetweenFirstAndNext("<round no=\"1\">", "</round>").PackIntoRootNode());
            foreach (var actionData in GetActions(root.Root, Streets.Preflop).NotNull())
            {
                PlayerLightParseData playerData = null;
                // A player's first action decides the limp and VPIP fields, and later actions only
                // update DidPfr. Example: A calls, B raises, A calls. A is a limper with VPIP,
                // while B has no limp, has VPIP and has PFR.
                if (players.TryGetValue(actionData.Nickname, out playerData) == false)
                {
                    players.Add(actionData.Nickname, playerData = new PlayerLightParseData() {Nickname = actionData.Nickname, HadVpipOpp = true});
                    playerData.HadLimpOpp = wasRaise == false;
                    playerData.DidLimp = actionData.Type == ActionTypes.Call && wasRaise == false;
                    playerData.DidVpip = actionData.Type != ActionTypes.Fold && actionData.Type != ActionTypes.Check;
                }
                playerData.DidPfr = playerData.DidPfr || actionData.Type == ActionTypes.Raise;


                if (actionData.Type == ActionTypes.Raise)
                {
                    wasRaise = true;
                }
            }

            result.PlayersParseData = players.Values.ToList();
            return result;
        }


        #endregion

        #region PrivateMethods

        private void ReformatHandHistory()
        {
            if (Hh.Contains("<session"))
            {
                // A session that was opened but not closed gets its closing tag appended, so the
                // XML can be parsed.
                if (!Hh.Contains("</session>"))
                {
                    Hh += "</session>";
                }
            }

            if (Hh.StartsWith("<?"))
            {
                // Drops the XML declaration up to its first '>' and wraps the remaining text,
                // which Parse then reads under root.
                Hh = Hh.Remove(0, Hh.IndexOf(">", StringComparison.Ordinal) + 1);
                Hh = Hh.PackIntoRootNode();
            }
        }

        private DateTime ParseDate(string startDateStr, out string dateLogFormat)
        {
            // Four formats are tried in order with the invariant culture; dateLogFormat ends up
            // holding the last format tried.
            if (DateTime.TryParseExact(startDateStr, dateLogFormat = "yyyy-MM-dd H:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime startDate) || DateTime.TryParseExact(startDateStr, dateLogFormat = "dd/MM/yyyy H:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate) /*13/04/2015 22:46*/ || DateTime.TryParseExact(startDateStr, dateLogFormat = "dd-MMM-yyyy H:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate) /*23-Mar-2016 0:45:14*/ || DateTime.TryParseExact(startDateStr, dateLogFormat = "yyyy/MM/dd H:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate) /*2016/12/12 3:54:05*/)
            {
                // ignored
            }
            else
            {
                // The failure message includes the whole hand text.
                throw new InvalidDataException($"Can't parse datetime \"{startDateStr}\", \n{Hh}");
            }
            return startDate;
        }
        private PlayerParsedData GetPlayerOnBB()
        {
            int iBB;
            // Heads-up, the big blind is the player who is not on the button.
            if (Players.Count == 2)
            {
                return Players.First(x => x.SeatNmb != Result.ButtonSeatNmb);
            }
            // Otherwise the big blind is two entries after the button in list order, wrapping
            // around. With 6 players and the button at index 5, 7 - 6 gives index 1.
            iBB = Players.IndexOf(x => x.SeatNmb == Result.ButtonSeatNmb) + 2;
            if (iBB >= Players.Count)
            {
                iBB -= Players.Count;
            }
            return Players[iBB];
        }

        private string ReadCards(string str)
        {
            // Each token is a suit letter followed by a rank, with "10" mapped to T and the suit
            // lowercased. For example, "S10" gives "Ts" and "HA" gives "Ah", and the results are
            // joined.
            return str.Trim().Split(' ').Select(x => $"{(x[1] == '1' ? 'T' : x[1])}{x[0].ToString(CultureInfo.InvariantCulture).ToLower()}").AggregateToStr(null);
        }

        private PlayerParsedData PlayerWithAction(XElement action)
        {
            // Throws KeyNotFoundException when the action names a player who was not indexed.
            return _playersByNickname[action.Attribute("player").Value];
        }

        private ActionTypes? RealTypeOfAction(XElement actionNode, out bool isAllin)
        {
            return RealTypeOfAction(actionNode.Attribute("type").Value, out isAllin);
        }

        /// <summary>
        /// Type 7 is an all-in with no separate action type, so it returns null and sets isAllin.
        /// Any code not listed throws, so only rounds made of these codes can go through
        /// GetActions.
        /// </summary>
        private ActionTypes? RealTypeOfAction(string actionType, out bool isAllin)
        {
            isAllin = false;
            switch (actionType)
            {
                case "23":
                    return ActionTypes.Raise;
                case "0":
                case "9":
                    return ActionTypes.Fold;
                case "3":
                    return ActionTypes.Call;
                case "4":
                    return ActionTypes.Check;
                case "5":
                    return ActionTypes.Bet;
                case "7":
                    isAllin = true;
                    return null;
                default:
                    throw new InvalidDataException($"Unknown action type \"{actionType}\" in Ipoker's handhistory\n");
            }
        }

        private IEnumerable<ActionParsedData> GetActions(XElement round, Streets street)
        {
            // Actions are sorted numerically by their "no" attribute. The projection is lazy and
            // is re-run on each enumeration, which is why Parse materialises it with ToList.
            return round.Elements("action").ToList().SortBy(x => Convert.ToInt32(x.Attribute("no").Value)).Select(x =>
            {
                bool isActionAllin = false;
                var action = new ActionParsedData
                {
                    Nickname = x.Attribute("player").Value,
                    Type = RealTypeOfAction(x, out isActionAllin),
                    Amount = x.Attribute("sum").Value.ReadDouble(),
                    Street = street,
                    IsAllin = isActionAllin
                };
                return action;
            });
        }
        private string GetBoard(XElement round)
        {
            // Reads the first cards element of the round as the board cards dealt on that street.
            return ReadCards(round.Element("cards").Value);
        }

        private XElement GetRoundNode(IEnumerable<XElement> elements, string no)
        {
            // Returns null for a round that is absent; every round element must carry a "no"
            // attribute.
            return elements.FirstOrDefault(x => x.Attribute("no").Value == no);
        }

        private StreetParsedData ParseStreetNode(XElement roundNode, Streets street, string lastBoard)
        {
            // The street's cards are appended to the previous board, so a flop of "AhKd2c"
            // followed by a turn card of "7s" gives "AhKd2c7s".
            var cardArray = GetBoard(roundNode).GetCards();
            var parsedData = new StreetParsedData
            {
                Street = street,
                Actions = GetActions(roundNode, street).ToList(),
                Board = lastBoard + cardArray.AggregateToStr(x => x.Abbreviation, null)
            };

            return parsedData;
        }

        #endregion

        #region Clone

        public IHHParser Clone()
        {
            // Returns a new parser with empty state; nothing from this instance is carried over.
            return new IPokerParser();
        }

        #endregion
    }
}
