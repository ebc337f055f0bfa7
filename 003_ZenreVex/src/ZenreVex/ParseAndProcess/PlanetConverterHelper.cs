/*
 * Takes the text before the first underscore of a table name as a room abbreviation and maps it to
 * a room, or returns null for a null name, a name without an underscore, or an unknown prefix.
 */
using ZenreVex.Poker;
using System;

namespace ZenreVex.ParseAndProcess
{
  public class PlanetConverterHelper
  {
    public static Rooms? ReadRoomConvertedFrom(string tableName)
    {
      if (tableName == null)
        return null;

      int index = tableName.IndexOf('_');
      if (index == -1)
        return null;

      string roomAbbreviation = tableName.Substring(0, index);
      if (!RoomsHelper.IsRoomAbbreviation(roomAbbreviation))
        return null;

      return RoomsHelper.RoomFromAbbreviation(roomAbbreviation);
    }
  }
}
