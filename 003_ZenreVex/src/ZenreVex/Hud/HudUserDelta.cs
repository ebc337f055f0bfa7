using System;
using System.Windows;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Poker;
using GameType = ZenreVex.Poker.GameType;

namespace ZenreVex.Hud
{
    /// <summary>
    /// Объект, отвечающий за отличия данного рука стола\игрока от текущих
    /// При обновлении HUD для новой руки, эти отличия добавляются к настройкам
    /// оборадуемого элемента
    /// </summary>
    public class HudUserDelta
    {
        public Rooms       Room;
        public GameType    GameType;
        public int         TableSize; 
        public int         SeatNmb;
        public Point       Delta;
        public Guid        ElementGuid;
        public bool        IsReplayer;
        public bool        IsShownCards;

        #region PublicMethods

        /// <summary>
        /// Описан ли данный раздел настроек нашими данными (удовлетворяет ли наборам параметров)
        /// Если все хорошо возвращает true
        /// </summary>
        public bool Hits(HudDeltaParams pars)
        {
            bool hits = Room        == pars.Room      &&
                        TableSize   == pars.TableSize &&
                        GameType.Equals(pars.GameType) &&
                        SeatNmb     == pars.SeatNmb   &&
                        ElementGuid == pars.ElementGuid &&
                        pars.IsShownCards == IsShownCards;

            if (ConfigReplayer.I.SynscronizeHUDWithRealGame)
                return hits && !IsReplayer;

            return hits && pars.IsReplayer == IsReplayer;
        }
#endregion
    }

    /// <summary>
    /// Структура, планируемая для передачи всех нужных Hits параметров в HudUserDelta
    /// </summary>
    public struct HudDeltaParams
    {
        public Rooms Room;
        public int TableSize;
        public GameType GameType;
        public int SeatNmb;
        public Guid ElementGuid;
        public bool IsReplayer;
        public bool IsShownCards;

        public HudDeltaParams(Rooms room, int tableSize, GameType gameType, int seatNmb, Guid elementGuid, bool isReplayer, bool isShownCards = false)
        {
            Room = room;
            TableSize = tableSize;
            GameType = gameType;
            SeatNmb = seatNmb;
            ElementGuid = elementGuid;
            IsReplayer = isReplayer;
            IsShownCards = isShownCards;
        }
    }}
