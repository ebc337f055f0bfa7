using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public class ActionParsedData
    {
        private string _nickname;
        private double? _amount;
        private bool? _isAllin;
        private ActionTypes? _type;
        /// <summary>
        /// Not nullable like the other fields, so an action with no street set reads as the enum
        /// default.
        /// </summary>
        private Streets _street;
        private bool? _isCapped;

        public string Nickname { get => _nickname; set => _nickname = value; }
        public double? Amount { get => _amount; set => _amount = value; }
        public bool? IsAllin { get => _isAllin; set => _isAllin = value; }
        public ActionTypes? Type { get => _type; set => _type = value; }
        public Streets Street { get => _street; set => _street = value; }
        public bool? IsCapped { get => _isCapped; set => _isCapped = value; }

        /// <summary>
        /// A missing type prints "null". A hand that is not all-in leaves an empty slot, so two
        /// spaces come before the street.
        /// </summary>
        public override string ToString() => $"{Nickname} {(Type.HasValue ? Type.Value.ToShortAbr() : "null")} {(IsAllin == true ? "AI" : null)} {Street.ToLongAbbr()}";
    }


    public partial class HandLightParseResult
    {
        private StringBuilder _hh;
        private Rooms _room;
        private long _gameNumber;
        private DateTime? _datePlayed;
        /// <summary>
        /// Nullable here, while the full parse result keeps a non-nullable format room that
        /// defaults to the enum's first value.
        /// </summary>
        private Rooms? _hhFormatRoom;
        /// <summary>
        /// A public field with no initializer, so it stays null until a parser assigns a list.
        /// </summary>
        public List<PlayerLightParseData> PlayersParseData ;

        public StringBuilder HH { get => _hh; set => _hh = value; }
        public Rooms Room { get => _room; set => _room = value; }
        public long GameNumber { get => _gameNumber; set => _gameNumber = value; }
        public DateTime? DatePlayed { get => _datePlayed; set => _datePlayed = value; }
        public Rooms? HhFormatRoom { get => _hhFormatRoom; set => _hhFormatRoom = value; }

        public PlayerLightParseData GetPlayerData(string nickname)
        {
            // Uses the same exact-match, first-wins lookup as the full parse result.
            // PlayersParseData must be assigned first.
            return PlayersParseData.FirstOrDefault(x => x.Nickname == nickname);
        }

    }

    /// <summary>
    ///     Contains all data parsed from <code>HandHistory</code>
    /// </summary>
    public partial class HandParseResult
	{

        #region Fields

        private StringBuilder hh;
        private Rooms room;
        private DateTime? datePlayed;
        private long gameNumber;
        /// <summary>
        /// Nullable until parsing sets it, so callers reading it during parsing must check
        /// HasValue.
        /// </summary>
        private double? bbAmount;
        private double? sbAmount;
        private double? ante;
        private Currencies? currency;
        private int? tableSize;
        private string tableName;
        private string heroName;
        private bool? isTourney;
        private bool? isOmaha;
        private bool? isLimit;
        /// <summary>
        /// Null means the flag was not parsed. It is different from false.
        /// </summary>
        private bool? isZoom;
        private bool? isCap;
        private bool? isPotLimit;
        private int? buttonSeatNmb;
        private bool? isAnonimousTable;
        private bool? containsRunItTwice;
        private string runItTwiceFirstBoard;
        private string runItTwiceSecondBoard;
        private HhConverters? converter;
        /// <summary>
        /// Not nullable, so an unset value reads as the enum default rather than null.
        /// </summary>
        private Rooms hhFormatRoom;
        /// <summary>
        /// Read through TournamentInfo, which creates an empty instance on first access, so the
        /// property never returns null even for cash hands.
        /// </summary>
        private TournamentInfoParsed tournamentInfo;
        private int? tableNumber;
        private double? rake;
        private bool? potWonIncludesReturnedBet;
        
        #endregion

        #region Public Properties

        ///<summary>
        ///Hand History of parsed hand.
        ///</summary>
        public StringBuilder Hh { get => hh; set => hh = value; }

        ///<summary>
        ///Poker room in which hand was played. Can be null if room is not known yet. Return value will be always not null.
        ///</summary>
        public Rooms Room { get => room; set => room = value; }
        
        ///<summary>
        ///Time hand was played. This value have same time zone as `Hand2NoteGlobals.UserTimeZone'. Can be null if date is not known at parsing stage. Return value will be always not null.
        ///</summary>
        public DateTime? DatePlayed { get => datePlayed; set => datePlayed = value; }

        ///<summary>
        ///Hand number. Must be unique per hand. Return value <code>0</code> if value was not set.
        ///</summary>
        public long GameNumber { get => gameNumber; set => gameNumber = value; }

        ///<summary>
        ///Big blind ammount. Return value will be always not null after parsing.
        ///</summary>
        public double? BBAmount { get => bbAmount; set => bbAmount = value; }
        
        ///<summary>
        ///Small blind ammount. Return value will be always not null after parsing.
        ///</summary>
        public double? SBAmount { get => sbAmount; set => sbAmount = value; }

        ///<summary>
        ///Ante. If hand does not have ante, return value will be null.
        ///</summary>
        public double? Ante { get => ante; set => ante = value; }

        ///<summary>
        ///Currency in which hand was played. Play money usualy is Currencies.REAL.
        ///</summary>
        public Currencies? Currency { get => currency; set => currency = value; }

        ///<summary>
        ///Number of players in hand. Return value will be always not null after parsing.
        ///</summary>
        public int? TableSize { get => tableSize; set => tableSize = value; }

        ///<summary>
        ///Table name, in most cases this is name of hand history file (Visible in HM2 and Elephant)
        ///</summary>
        public string TableName { get => tableName; set => tableName = value; }

        ///<summary>
        ///Hero's name. If best algorithm was not able to find it, hero name will be first player on list.
        ///</summary>
        public string HeroName { get => heroName; set => heroName = value; }

        ///<summary>
        ///True if hand was played in tournament.
        ///</summary>
        public bool? IsTourney { get => isTourney; set => isTourney = value; }

        ///<summary>
        ///True if tournament flag is not set or is false.
        ///</summary>
        public bool IsCash => IsTourney == null ? true : !IsTourney.Value;

        ///<summary>
        ///True if game is Omaha.
        ///</summary>
        public bool? IsOmaha { get => isOmaha; set => isOmaha = value; }

        ///<summary>
        ///True if game is Limit. Return value will be always not null after parsing.
        ///</summary>
        public bool? IsLimit { get => isLimit; set => isLimit = value; }

        ///<summary>
        ///True if game is Zoom.
        ///</summary>
        public bool? IsZoom { get => isZoom; set => isZoom = value; }

        ///<summary>
        ///True if game is Cap.
        ///</summary>
        public bool? IsCap { get => isCap; set => isCap = value; }

        ///<summary>
        ///True if game is Pot-Limit.
        ///</summary>
        public bool? IsPotLimit { get => isPotLimit; set => isPotLimit = value; }

        ///<summary>
        ///Table seat number of player with Button. Return value will be always not null after parsing.
        ///</summary>
        public int? ButtonSeatNmb { get => buttonSeatNmb; set => buttonSeatNmb = value; }

        ///<summary>
        ///True if real usernames are no used.
        ///</summary>
        public bool? IsAnonimousTable { get => isAnonimousTable; set => isAnonimousTable = value; }

        ///<summary>
        ///True if one or more showdowns have RunItTwice
        ///</summary>
        public bool? ContainsRunItTwice { get => containsRunItTwice; set => containsRunItTwice = value; }

        ///<summary>
        ///If game was parsed in `QuickParse' mode this will be runItTwice player name (if set). If game was parsed in normal parse mode, this will be first board (if showdown have runItTwice).
        ///</summary>
        public string RunItTwiceFirstBoard { get => runItTwiceFirstBoard; set => runItTwiceFirstBoard = value; }

        ///<summary>
        ///If game was parsed in normal parse mode, this will be second board (if showdown have runItTwice)
        ///</summary>
        public string RunItTwiceSecondBoard { get => runItTwiceSecondBoard; set => runItTwiceSecondBoard = value; }

        ///<summary>
        ///Describes if any converter was used to get Hand History converted to native format.
        ///</summary>
        public HhConverters? Converter { get => converter; set => converter = value; }

        ///<summary>
        ///Hand History room. This could be room from which Hand History converted to HM2. If `Converter' is not null, this process was done automaticly.
        ///</summary>
        public Rooms HhFormatRoom { get => hhFormatRoom; set => hhFormatRoom = value; }

        ///<summary>
        ///Tournament information that is parsed from hand histories
        ///</summary>
        public TournamentInfoParsed TournamentInfo { get => tournamentInfo ?? (tournamentInfo = new TournamentInfoParsed()); set => tournamentInfo = value; }

        ///<summary>
        ///Table number
        ///</summary>
        public int? TableNumber { get => tableNumber; set => tableNumber = value; }

        ///<summary>
        ///Amount of active rake taken from all players in this game.
        ///</summary>
        public double? Rake { get => rake; set => rake = value; }

        ///<summary>
        ///For iPoker rooms the amount returned to hero is included in the "won" amount. This bool is true if thats the case, false if not.
        ///</summary>
        public bool? PotWonIncludesReturnedBet { get => potWonIncludesReturnedBet; set => potWonIncludesReturnedBet = value; }

        ///<summary>
        ///Contains all players data.
        ///</summary>
        public List<PlayerParsedData> PlayersParseData;

        ///<summary>
        ///Contains all streets data.
        ///</summary>
        public List<StreetParsedData> StreetsParseData;

        #endregion

        #region Public Methods

        /// <summary>
        ///     Find data about player.
        /// </summary>
        /// <param name="nickname"></param>
        /// <returns>
        ///     Return player parsed data, null if not found.
        /// </returns>
        public PlayerParsedData GetPlayerData(string nickname)
        {
            // The nickname must match exactly, with case counted. With duplicate nicknames the
            // first entry wins. PlayersParseData must be set before this is called.
            return PlayersParseData.FirstOrDefault(x => x.Nickname == nickname);
        }

        /// <summary>
        ///     Find data about player actions on specific street.
        /// </summary>
        /// <param name="nickname"></param>
        /// <param name="street"></param>
        /// <returns>
        ///     Return actions of the player on the street, empty if street or player data were not found. 
        /// </returns>
        public IEnumerable<ActionParsedData> GetPlayerActions(string nickname, Streets street)
        {
            // Every stored entry for the street is searched, so actions from duplicate street
            // entries are merged in list order. An unknown street or nickname yields an empty
            // sequence. StreetsParseData must be set first.
            return StreetsParseData.Where(x => x.Street == street).SelectMany(x => x.Actions).Where(x => x.Nickname == nickname);
        }

        /// <summary>
        ///     Find data about specific street.
        /// </summary>
        /// <param name="street"></param>
        /// <returns>
        ///     Return street parsed data, null if not found.
        /// </returns>
        public StreetParsedData GetStreetData(Streets street)
        {
            return StreetsParseData.FirstOrDefault(x=>x.Street == street);
        }

        /// <summary>
        ///     Add next street to the parse result, usualy it will be set of streetBoardCards for NextStreet()
        /// </summary>
        /// <param name="streetBoardCards"></param>
        /// <returns>
        ///     Return parsed data for new street.
        /// </returns>
        public StreetParsedData AddNextStreet(string streetBoardCards, List<ActionParsedData> actions = null)
        {
            // The new street follows the last added street, or is UNDEFINED when none has been
            // added yet. A two-character value counts as one card and is joined to the previous
            // street's board, so a six-character board plus a two-character card gives an
            // eight-character board. That join needs at least one street already added. Longer
            // values are taken as the full board.
            return AddStreet(StreetsParseData.LastOrDefault()?.Street.NextStreet() ?? Streets.UNDEFINED, streetBoardCards.Length == 2 ? StreetsParseData.Last().Board + streetBoardCards : streetBoardCards, actions);
        }

        /// <summary>
        /// Add street for parsed data
        /// </summary>
        /// <param name="street"></param>
        /// <param name="streetBoardCards"></param>
        /// <param name="actions"></param>
        /// <returns></returns>
		public StreetParsedData AddStreet(Streets street, string streetBoardCards, List<ActionParsedData> actions)
		{
            // The same two-character rule applies when a street is added directly. The joined
            // string from AddNextStreet is longer than two characters, so it is not joined a
            // second time here.
            var parsedData = new StreetParsedData(street, streetBoardCards.Length == 2 ? StreetsParseData.Last().Board + streetBoardCards : streetBoardCards, actions);

            // Streets stay in the order they were added, and AddNextStreet relies on the last
            // entry to pick the next street. Add them in play order.
            StreetsParseData.Add(parsedData);
            return parsedData;
        }

        /// <summary>
        ///     Returns list of actions in current hand.
        /// </summary>
        /// <returns>
        ///     Returns list of actions in current hand.
        /// </returns>
        public IEnumerable<ActionParsedData> Actions()
        {
            // Actions come street by street in the order the streets were added, then in each
            // street's own action order.
            return StreetsParseData.SelectMany(x => x.Actions);
        }

        /// <summary>
        ///     Returns list of actions on specified street.
        /// </summary>
        /// <returns>
        ///     Returns list of actions on specified street.
        /// </returns>
        public IEnumerable<ActionParsedData> Actions(Streets street)
        {
            // Unlike GetPlayerActions, this returns null rather than an empty sequence when the
            // street is missing, so callers must check for null.
            return StreetsParseData.FirstOrDefault(x => x.Street == street)?.Actions;
        }

        /// <summary>
        ///     Detects Planet converter by TableName variable. Function must be run after TableName parsing. If fail Room and Converter will not change.
        /// </summary>
        public void CheckPlanetConverter()
        {
            // Needs TableName to be set already. A table name without a known converter marker
            // leaves Room and Converter unchanged.
            var convertedFrom = PlanetConverterHelper.ReadRoomConvertedFrom(TableName);
            if (convertedFrom.HasValue)
            {
                // Room and Converter are set together, so a room taken from the table name always
                // comes with PlanetConverter as its source.
                Room = convertedFrom.Value;
                Converter = HhConverters.PlanetConverter;
            }
        }
        #endregion

    }
}
