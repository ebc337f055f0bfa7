/*
 * Describes one range report as a protobuf contract: its game type, color marker, fish and reg
 * group flags, stat ranges, a filter expression, and an optional room, popup profile and alias.
 */
using ZenreVex.Common;
using ZenreVex.Model;
using ProtoBuf;
using System;

namespace ZenreVex.RangeResearch
{
//Один отчет
  [ProtoContract]
  public partial class RangeReport : MultiEntity
  {
    //Типы игр
    [ProtoMember(1)]
    public int GameTypeOptionId;

    //Цветовые маркеры
    [ProtoMember(2)]
    public Guid ColorMarkerId;

    //Группы
    [ProtoMember(3)]
    public bool IsFish;
    [ProtoMember(4)]
    public bool IsReg;

    //Статистика
    [ProtoMember(5)]
    public BaseStatsRange BaseStatsRange;

    //Выражения
    [ProtoMember(6)]
    public StatisticalExpression Expression;

    //Дополнительные поля
    [ProtoMember(7)]
    public Poker.Rooms? Room;
    [ProtoMember(8)]
    public int PopupProfileId;
    [ProtoMember(9)]
    public int AliasId;

    /// <summary>
    /// GameTypeOptionId, Room and PopupProfileId play no part in this check. BaseStatsRange must be
    /// non-null, or the call throws.
    /// </summary>
    public bool IsDefault()
    {
      return !IsFish && !IsReg &&
          ColorMarkerId == Guid.Empty &&
          BaseStatsRange.IsDefault() &&
          Expression.FiltersIds.Count == 0 &&
          AliasId == 0;
    }
  }
}
