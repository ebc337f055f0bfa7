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
        private Streets _street;
        private bool? _isCapped;

        public string Nickname { get => _nickname; set => _nickname = value; }
        public double? Amount { get => _amount; set => _amount = value; }
        public bool? IsAllin { get => _isAllin; set => _isAllin = value; }
        public ActionTypes? Type { get => _type; set => _type = value; }
        public Streets Street { get => _street; set => _street = value; }
        public bool? IsCapped { get => _isCapped; set => _isCapped = value; }

        public override string ToString() => $"{Nickname} {(Type.HasValue ? Type.Value.ToShortAbr() : "null")} {(IsAllin == true ? "AI" : null)} {Street.ToLongAbbr()}";
    }


    public class HandLightParseResult
    {
        private StringBuilder _hh;
        private Rooms _room;
        private long _gameNumber;
        private DateTime? _datePlayed;
        private Rooms? _hhFormatRoom;
        public List<PlayerLightParseData> PlayersParseData ;

        public StringBuilder HH { get => _hh; set => _hh = value; }
        public Rooms Room { get => _room; set => _room = value; }
        public long GameNumber { get => _gameNumber; set => _gameNumber = value; }
        public DateTime? DatePlayed { get => _datePlayed; set => _datePlayed = value; }
        public Rooms? HhFormatRoom { get => _hhFormatRoom; set => _hhFormatRoom = value; }

        public PlayerLightParseData GetPlayerData(string nickname)
        {
            return PlayersParseData.FirstOrDefault(x => x.Nickname == nickname);
        }

    }
}
