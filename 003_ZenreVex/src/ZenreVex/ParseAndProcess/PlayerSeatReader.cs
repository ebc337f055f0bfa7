/*
 * Reads one seat line: skips five characters to the seat number, takes the nickname up to the
 * line's last '(' with trailing whitespace trimmed, and optionally the stack after it.
 */
using System;
using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.ParseAndProcess
{
    public class PlayerSeatReader : IPlayerSeatReader
    {
        public PlayerParsedData ReadPlayerOnSeat(StringReader reader, bool readStacksize)
        {
            var player = new PlayerParsedData
            {
                SeatNmb = reader.Skip(5).ReadInt().Value,
                Nickname = reader.Skip(2)
                                 .ReadUntil(reader.Stroke.LastIndexOf('(')).TrimEnd(Array.Empty<char>()),
            };
            if (readStacksize)
            {
                player.Stacksize = reader.Skip(1).ReadDouble();
            }

            return player;
        }
    }
}
