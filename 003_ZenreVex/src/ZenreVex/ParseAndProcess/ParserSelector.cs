/*
 * Maps rooms to hand-history parsers and back, and finds a parser by asking each one whether it
 * can read the text when the room is unknown. GetParser by room and GetRoom are inverse switches
 * over the same six rooms. The detecting GetParser tries the formats in a fixed order and returns
 * the first that accepts, or null. The three-argument overload lets a caller test a likely parser
 * before falling back to full detection.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public class ParserSelector
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IHHParser GetParser(StringBuilder hh, List<string> strokes, IHHParser firstParserToTest)
        {

            if (firstParserToTest.CanParse(hh, strokes))
            {
                return firstParserToTest;
            }

            var parser = GetParser(hh, strokes);
            return parser;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IHHParser GetParser(Rooms room)
        {
            switch (room)
            {
                case Rooms.PokerStars:
                    return new PokerStarsParser();
                case Rooms.Pacific:
                    return new PacificParser();
                case Rooms.PartyPoker:
                    return new PartyPokerParser(false);
                case Rooms.IPoker:
                    return new IPokerParser();
                case Rooms.Winamax:
                    return new WinamaxParser();
                case Rooms.WinningPokerNetwork:
                    return new WPNParser();
                default:
                    throw new System.InvalidOperationException($"No parser for room {room}");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rooms GetRoom(IHHParser parser)
        {
            switch (parser)
            {
                case PartyPokerParser _:
                    return Rooms.PartyPoker;
                case IPokerParser _:
                    return Rooms.IPoker;
                case PokerStarsParser _:
                    return Rooms.PokerStars;
                case PacificParser _:
                    return Rooms.Pacific;
                case WinamaxParser _:
                    return Rooms.Winamax;
                case WPNParser _:
                    return Rooms.WinningPokerNetwork;
                default:
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Use this function only if you don't know bead correctly the room of hand 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IHHParser GetParser(StringBuilder hh, List<string> strokes)
        {
            // Order decides the result when more than one parser accepts the text: PokerStars,
            // Pacific, PartyPoker, Winamax, WPN, then IPoker. One parser is allocated per format
            // tested, so a hand matching nothing creates all six before null is returned.
            IHHParser parser;

            var pokerStarsParser = new PokerStarsParser();
            parser = pokerStarsParser;
            if (pokerStarsParser.CanParse(hh, strokes))
            {
                return parser;
            }

            var pacificParser = new PacificParser();
            parser = pacificParser;
            if (pacificParser.CanParse(hh, strokes))
            {
                return parser;
            }

            var partyPokerParser = new PartyPokerParser(false);
            parser = partyPokerParser;
            if (partyPokerParser.CanParse(hh, strokes))
            {
                return parser;
            }

            var winamaxParser = new WinamaxParser();
            parser = winamaxParser;
            if (winamaxParser.CanParse(hh, strokes))
            {
                return parser;
            }

            var wpnParser = new WPNParser();
            parser = wpnParser;
            if (wpnParser.CanParse(hh, strokes))
            {
                return parser;
            }

            var iPokerParser = new IPokerParser();
            parser = iPokerParser;
            if (iPokerParser.CanParse(hh, strokes))
            {
                return parser;
            }

            // Null means no format matched. ReadRoom passes it on as a null room, and
            // ParseHelper.Parse and ParseLightHelper.ParseLight throw HandParsingException.
            return null;
        }
    }
}
