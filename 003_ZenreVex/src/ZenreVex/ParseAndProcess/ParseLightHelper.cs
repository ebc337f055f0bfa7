/*
 * Produces a HandLightParseResult through each parser's LightParse, using the same
 * room-or-detection choice as ParseHelper but entirely static. LastParser is a static field, so
 * the last detected parser is shared by every caller in the process. Methods named ParseLight
 * throw, while the ParseLightOrCatch overloads log a warning and return null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using Common;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess.Interfaces;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public class ParseLightHelper
    {
        /// <summary>
        /// Written only by the detection path in ParseLight; calls that supply a room neither read
        /// nor update it.
        /// </summary>
        public static IHHParser LastParser = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandLightParseResult ParseLight(StringBuilder hh, Rooms room, List<string> strokes = null)
        {
            return ParserSelector.GetParser(room).LightParse(hh, strokes ?? hh.GetStrokes());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandLightParseResult ParseLightOrCatch(string hh, Rooms room, List<string> strokes = null)
        {
            return ParseLightOrCatch(new StringBuilder(hh), room, strokes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandLightParseResult ParseLightOrCatch(StringBuilder hh, Rooms room, List<string> strokes = null)
        {
            try
            {
                return ParserSelector.GetParser(room).LightParse(hh, strokes ?? hh.GetStrokes());
            }
            catch (Exception e)
            {
                // The room is included in the message so logged failures can be told apart by
                // room.
                LogSessions.Main.LogExceptionUnique($"in {nameof(ParseLightOrCatch)} by {nameof(room)} = {room}", e, level: Gurock.SmartInspect.Level.Warning);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandLightParseResult ParseLightOrCatch(string hh, List<string> strokes = null, Rooms? room = null)
        {
            return ParseLightOrCatch(new StringBuilder(hh), strokes, room);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandLightParseResult ParseLightOrCatch(StringBuilder hh, List<string> strokes = null, Rooms? room = null)
        {
            try
            {
                return ParseLight(hh, strokes, room);
            }
            catch (Exception e)
            {
                LogSessions.Main.LogExceptionUnique($"in {nameof(ParseLightOrCatch)}", e, level: Gurock.SmartInspect.Level.Warning);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandLightParseResult ParseLight(StringBuilder hh, List<string> strokes = null, Rooms? room = null)
        {
            try
            {
                // A given room takes precedence over both the cache and detection, with no
                // IsSupported check. A room without a parser throws InvalidOperationException,
                // which is wrapped below.
                if (room!=null)
                {
                    return ParserSelector.GetParser((Rooms)room).LightParse(hh, strokes ?? hh.GetStrokes());
                }

                if (strokes == null) { strokes = hh.GetStrokes(); }
                // The cache is checked only after the room branch, the reverse of the order in
                // ParseHelper.Parse.
                if (LastParser != null && LastParser.CanParse(hh, strokes))
                {
                    return LastParser.Clone().LightParse(hh, strokes);
                }
                var parser = ParserSelector.GetParser(hh, strokes);
                if (parser != null)
                {
                    LastParser = parser;
                    return parser.LightParse(hh, strokes);
                }
            }
            catch (Exception e)
            {
                throw new HandParsingException($"in {nameof(ParseLight)}", hh?.ToString(), e);
            }
            // Outside the try, so the no-parser case is thrown once rather than being wrapped
            // again.
            throw new HandParsingException("No appropriate parser for the given hh", hh.ToString(), null);
        }
    }
}
