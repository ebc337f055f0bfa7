/*
 * Turns delimited dynamic table messages into typed hand-start, action and deal records for the
 * HUD. Parse splits a message on one control character, picks the record type from the first
 * token, and reads the remaining tokens by fixed position. Caption sources send amounts in
 * hundredths and window handles in hex, while other sources send invariant-culture decimals and
 * decimal handles. A static map, filled by each StartHand, supplies the table handle to later
 * Action and Deal messages of the same game number, so a StartHand must be parsed before that
 * game's other messages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.Hud
{
    public class ActionMessageData : IDynamicMessageData
    {
        /// <summary>
        /// The four properties here repeat the shared record contract that StartHandMessageData and
        /// DealMessageData also implement; Parse fills them from the message header and the table
        /// map.
        /// </summary>
        public DynamicMessageTypes Type { get; set; }
        public long GameNumber { get; set; }
        public IntPtr TableHwnd { get; set; }
        public string OriginalMessage { get; set; }

        public string Nickname;
        public ActionTypes ActionType;
        public double BetAmount;

        public override string ToString()
        {
            // Semicolons separate the game number, handle and action part, so one log line per
            // action stays easy to split.
            return $"{GameNumber};{TableHwnd};{Nickname} {ActionType} {BetAmount}";
        }
    }

    public class DealMessageData : IDynamicMessageData
    {
        public DynamicMessageTypes Type { get; set; }
        public long GameNumber { get; set; }
        public IntPtr TableHwnd { get; set; }
        public string OriginalMessage { get; set; }

        /// <summary>
        /// Set from the numeric street token plus two, for example token "1" gives (Streets)3.
        /// </summary>
        public Streets Street;
        /// <summary>
        /// Stays empty, never null, when the message carries no usable card text.
        /// </summary>
        public List<Card> NewBoardCards;

        public override string ToString()
        {
            return $@"Deal, {GameNumber}, {TableHwnd}, {Street}:{NewBoardCards?.AggregateToStr(x=>x.ToString())}";
        }
    }

    public class PlayerMessageData
    {
        public string Nickname;
        public int SeatNmb;
        public Positions Position;
        public double InitialStacksize;
        public bool IsSittingOut;

        public override string ToString()
        {
            // A null interpolates as nothing, so active players end right after the position.
            return $"{Nickname}, {SeatNmb}, {InitialStacksize}, {Position}{(IsSittingOut ? ", seating out" : null)}";
        }
    }

    public class DynamicMessageParser
    {
        /// <summary>
        /// The unit separator splits a message into fields, the record separator splits the player
        /// list, and the group separator splits the fields of one player.
        /// </summary>
        private const char _unitSeparator = (char)31;
        private const char _groupSeparator = (char)29;
        private const char _recordSeparator = (char)30;
        private char _messageId;

        public static IDynamicMessageData Parse(string msg, SideSoftware sideSoftware)
        {
            // Every case reads tokens by index without a count check, so a short message throws an
            // index exception instead of returning null.
            List<string> strToken = msg.Split(_unitSeparator).ToList();
            switch (GetMessageType(strToken[0]))
            {
                case DynamicMessageTypes.StartHand:
                    var startHandMessageData = new StartHandMessageData
                    {
                        Type = DynamicMessageTypes.StartHand,
                        GameNumber = Convert.ToInt64(strToken[1]),
                        TableHwnd = sideSoftware.IsCaption() ? new IntPtr(long.Parse(strToken[2], NumberStyles.HexNumber)) : new IntPtr(long.Parse(strToken[2])),
                        //в Caption это сотые части, пример Sb=0.05
                        SBAmount = sideSoftware.IsCaption() ? strToken[3].ToInt() / 100.0 : Convert.ToDouble(strToken[3], CultureInfo.InvariantCulture),
                        BBAmount = sideSoftware.IsCaption() ? strToken[4].ToInt() / 100.0 : Convert.ToDouble(strToken[4], CultureInfo.InvariantCulture),
                        Ante = sideSoftware.IsCaption() ? strToken[5].ToInt() / 100.0 : Convert.ToDouble(strToken[5], CultureInfo.InvariantCulture),
                        TableSize = Convert.ToInt32(strToken[6]),
                        Players = new List<PlayerMessageData>(),
                        OriginalMessage = msg
                    };

                    // Only Caption messages carry the hero name, which pushes the player list from
                    // token 7 to token 8.
                    if (sideSoftware.IsCaption())
                    {
                        startHandMessageData.Heroname = strToken[7];
                    }
                    // Empty records are dropped before parsing, which covers a trailing record
                    // separator.
                    foreach (var strPlayer in strToken[sideSoftware.IsCaption() ? 8 : 7].Split(_recordSeparator).Where((x)=> !string.IsNullOrEmpty(x)))
                    {
                        var player = GetPlayerMessage(strPlayer, sideSoftware);

                        // Empty seats, malformed records and Caption players with position "-1"
                        // come back null and are skipped.
                        if (player == null)
                            continue;

                        startHandMessageData.Players.Add(player);
                    }

                    // For Caption sources the ante is added back to each stack, for example a 5.00
                    // stack with a 0.10 ante becomes 5.10.
                    if (sideSoftware.IsCaption() )
                        if (startHandMessageData.Ante > 0)
                            startHandMessageData.Players.ForEach(x=> x.InitialStacksize+=startHandMessageData.Ante);


                    // Dictionary.Add throws ArgumentException if a second StartHand arrives with a
                    // game number that is already in the map.
                    _tableMap.Add(startHandMessageData.GameNumber, startHandMessageData.TableHwnd);

                    return startHandMessageData;
                case DynamicMessageTypes.Action:

                    var actionMessageData = new ActionMessageData
                    {
                        Type = DynamicMessageTypes.Action,
                        GameNumber = Convert.ToInt64(strToken[1]),
                        Nickname = strToken[2],
                        ActionType = GetActionType(strToken[3]),
                        OriginalMessage = msg
                    };

                    if (string.IsNullOrWhiteSpace(actionMessageData.Nickname))
                        throw new InvalidDataException($"Can't read nickname from dynamic action message = '{msg}'");

                    // The handle comes from the map entry that the StartHand of this game added.
                    actionMessageData.TableHwnd = _tableMap.GetValue(actionMessageData.GameNumber);

                    // Folds and checks carry no amount, so BetAmount stays 0 for them.
                    if (actionMessageData.ActionType != ActionTypes.Fold && actionMessageData.ActionType != ActionTypes.Check)
                    {
                        // A blank amount counts as 0; a Caption amount such as "150" becomes 1.5.
                        actionMessageData.BetAmount = string.IsNullOrWhiteSpace(strToken[4])
                            ? 0
                            : sideSoftware.IsCaption()
                                ? strToken[4].ToInt() / 100.0
                                : Convert.ToDouble(strToken[4], CultureInfo.InvariantCulture);
                    }

                    return actionMessageData;
                case DynamicMessageTypes.Deal:

                    DealMessageData dealMessageData = new DealMessageData
                    {
                        Type = DynamicMessageTypes.Deal,
                        GameNumber = Convert.ToInt64(strToken[1]),
                        Street = (Streets)(Convert.ToInt32(strToken[2]) + 2),
                        NewBoardCards = new List<Card>(),
                        OriginalMessage = msg
                    };
                    dealMessageData.TableHwnd = _tableMap.GetValue(dealMessageData.GameNumber);

                    string strBoardCards = null;
                    // All tokens after the street are trimmed and joined, for example "As " and
                    // "Kd" give "AsKd"; with no such tokens the string stays null.
                    for (int i = 3; i < strToken.Count; i++)
                    {
                        strBoardCards += strToken[i].Trim();
                    }

                    // For these two sources the board text is fixed per street and does not come
                    // from the message tokens.
                    if (sideSoftware == SideSoftware.PacificCaption || sideSoftware == SideSoftware.FullTiltCaption)
                    {
                        strBoardCards = dealMessageData.Street == Streets.Flop
                            ? "AsAdAh"
                            : dealMessageData.Street == Streets.Turn
                                ? "Ac"
                                : "2c";
                    }

                    if (sideSoftware == SideSoftware.WPNTools)
                        if (strBoardCards != null)
                            strBoardCards = strBoardCards.Replace("10", "T");
                    
                    // Only the flop, or a single two-character card on a later street, is parsed;
                    // any other length leaves NewBoardCards empty.
                    if (strBoardCards != null && (strBoardCards.Length == 2 || dealMessageData.Street == Streets.Flop))
                    {
                        // Trailing nul characters are removed before the card text is parsed.
                        var cards = (strBoardCards.Trim()).Remove("\0").GetCards() ;
                        if (cards?.Count > 0)
                        {
                            dealMessageData.NewBoardCards.AddRange(cards);
                        }
                    }

                    return dealMessageData;

                default:
                    // GetMessageType throws on an unknown type, so this branch is reached only for
                    // an enum value with no case here.
                    return null;
            }
        }

        /// <summary>
        /// Static, so the game-to-handle mapping is shared by every call to Parse and is never
        /// cleared in this class.
        /// </summary>
        private static Dictionary<long, IntPtr> _tableMap = new Dictionary<long, IntPtr>();

        #region Helper methds
        /// <summary>
        /// Get messages type by message content.
        /// </summary>
        /// <param name="stroke">Dynamic message.</param>
        /// <returns>Message type.</returns>
        public static DynamicMessageTypes GetMessageType(string stroke)
        {
            // The match is exact and case-sensitive, and any other string throws
            // ArgumentException.
            switch (stroke)
            {
                case "StartHand":
                    return DynamicMessageTypes.StartHand;
                case "Action":
                    return DynamicMessageTypes.Action;
                case "Deal":
                    return DynamicMessageTypes.Deal;

                default:
                    throw new ArgumentException(stroke);
            }
        }

        /// <summary>
        /// Get player message.
        /// </summary>
        /// <param name="plrMsg">Player message string from dynamic.</param>
        private static PlayerMessageData GetPlayerMessage(string plrMsg, SideSoftware sidesoftware)
        {
            // example plrMsg:
            // 2\x1DNickname\x1D7.66\x1D3\x1D1
            
            var plMsg = plrMsg.Split(_groupSeparator).ToList();
            // The example record gives seat 3, stack 7.66 for a non-Caption source, position 1 <<
            // 3 = 8, and an active player.
            var result = new PlayerMessageData();

            // The seat index in the record starts at zero, so it is stored one higher.
            result.SeatNmb = plMsg[0].ToInt() + 1;

            if (plMsg[1] == "EmptySeat")
                return null;

            result.Nickname = plMsg[1];
       
            // A record with only a seat and a nickname means a player who is sitting out with no
            // stack or position.
            if (plMsg.Count == 2)
            {
                    result.IsSittingOut = true;
                    return result;
            }

            // Records with three or four fields are dropped because stack, position and state all
            // need to be present.
            if (plMsg.Count < 5)
                return null;

      

          
            if (sidesoftware.IsCaption())
            {
                result.InitialStacksize = plMsg[2].ToInt() / 100.0;
                
            }
            else
            {
                result.InitialStacksize = Convert.ToDouble(plMsg[2], CultureInfo.InvariantCulture);
            }

            if (sidesoftware.IsCaption())
                if (plMsg[3] == "-1")
                {
                    return null;
                }
            result.Position = GetPositions(plMsg[3]);
        // The player counts as active only when the state field contains a "1".
        result.IsSittingOut = !plMsg[4].Contains("1"); 
            
            // The nickname is required only for active players; a sitting-out player with a blank
            // name passes.
            if (!result.IsSittingOut)
                if (string.IsNullOrWhiteSpace(result.Nickname))
                    throw new InvalidDataException($"Can't read nickname from dynamic message stroke = '{plrMsg}'");

            return result;
        }

        /// <summary>
        /// Get action type
        /// </summary>
        /// <param name="strToken"></param>
        /// <returns>Action type.</returns>
        private static ActionTypes GetActionType(string strToken)
        {
            switch (strToken)
            {
                // A nul character is treated as a fold, just like code "1".
                case "\0":
                case "1":
                    return ActionTypes.Fold;
                case "2":
                    return ActionTypes.Call;
                case "4":
                    return ActionTypes.Raise;
                case "16":
                    return ActionTypes.Bet;
                case "8":
                    return ActionTypes.Check;

                default:
                    throw new ArgumentException("in getActionType");
            }
        }

        /// <summary>
        /// Get position by scale index
        /// </summary>
        /// <param name="strToken"></param>
        /// <returns>Position.</returns>
        private static Positions GetPositions(string strToken)
        {
            // The position value is a single bit chosen by the index, for example "2" gives
            // (Positions)4.
            int scaleIndex = strToken.ToInt();
            return (Positions)(1 << scaleIndex);
        }
        #endregion
    }
    public class StartHandMessageData : IDynamicMessageData
    {
        public DynamicMessageTypes Type { get; set; }
        public long GameNumber { get; set; }
        public IntPtr TableHwnd { get; set; }
        public string OriginalMessage { get; set; }

        /// <summary>
        /// Amounts are in table currency after Parse converts them, so Caption hundredths are
        /// already divided by 100.
        /// </summary>
        public double SBAmount, BBAmount, Ante;
        public int TableSize;
        public string Heroname;
        public List<PlayerMessageData> Players;

        public override string ToString()
        {
            // The blinds are written big blind first, for example "0.1/0.05", followed by one
            // player per line.
            return $@"StartHand, {GameNumber}, {TableHwnd}, {BBAmount}/{SBAmount}{(Ante > 0 ? $" ante {Ante}": null)}, {TableSize}max, {Heroname}
{Players.AggregateToStr(x=>x.ToString(),"\n")}";
        }
    }
}
