/*
 * Turns hand-history text into a HandParseResult by choosing a room-specific IHHParser. The parser
 * comes either from a room the caller gives or from ParserSelector testing each known format in
 * turn. Each instance keeps the parser that last succeeded in LastParser and tries a clone of it
 * first on the next call, so a run of hands from one room skips detection. The throwing variants
 * report failures as HandParsingException with the text attached; the OrCatch variants log a
 * warning and return null.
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
    public class ParseHelper
    {
        /// <summary>
        /// Set only after a successful selection in Parse, and kept per instance, so separate
        /// ParseHelper objects never share it. Each parse uses a clone, so the cached instance
        /// itself is never the one that parses.
        /// </summary>
        public IHHParser LastParser = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rooms? ReadRoom(string hh)
        {
            var parser = ParserSelector.GetParser(new StringBuilder(hh), hh.GetStrokes());
            return parser != null ? ParserSelector.GetRoom(parser) : (Rooms?)null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandParseResult ParseOrCatch(StringBuilder hh, List<string> strokes, Rooms? room = null)
        {
            try
            {
                return Parse(hh, strokes, room);
            }
            catch (Exception e)
            {
                LogSessions.Main.LogExceptionUnique($"in {nameof(ParseOrCatch)}", e, level: Gurock.SmartInspect.Level.Warning);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandParseResult Parse(StringBuilder hh, Rooms room, List<string> strokes = null)
        {
            try
            {
                return ParserSelector.GetParser(room).Parse(hh, strokes ?? hh.GetStrokes());
            }
            catch (Exception e)
            {
                throw new HandParsingException($"in {nameof(ParseHelper)}.{nameof(Parse)}", hh?.ToString(), e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandParseResult Parse(string hh, List<string> strokes = null, Rooms? room = null)
        {
            return Parse(new StringBuilder(hh), strokes, room);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandParseResult Parse(StringBuilder hh, List<string> strokes = null, Rooms? room = null)
        {
            try
            {
                if (strokes == null) { strokes = hh.GetStrokes(); }
                // The cached parser is tried before the room argument is examined, so a
                // caller-supplied room is ignored whenever the last parser accepts the text.
                if (LastParser != null && LastParser.CanParse(hh, strokes))
                {
                    return LastParser.Clone().Parse(hh, strokes);
                }
                // The room is used only when IsSupported says so; otherwise, or when no room is
                // given, formats are tested in ParserSelector's detection order.
                var parser = room != null && ((Rooms)room).IsSupported() ? ParserSelector.GetParser((Rooms)room) : ParserSelector.GetParser(hh, strokes);
                if (parser != null)
                {
                    // Cached so the next call on this instance can skip detection when the format
                    // repeats.
                    LastParser = parser;
                    return parser.Parse(hh, strokes);
                }
            }
            catch (Exception e)
            {
                throw new HandParsingException($"in {nameof(ParseHelper)}.{nameof(Parse)}", hh?.ToString(), e);
            }
            // Reached only when detection returns null. It sits outside the try, so this message
            // is not wrapped a second time.
            throw new HandParsingException("No appropriate parser for the given hh", hh.ToString(), null);
        }

        /// <summary>
        /// Parses only pp dynamic. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandParseResult ParsePartyPokerDynamicOrCatch(string hh)
        {
            // Null or blank input returns null without logging anything.
            if (string.IsNullOrWhiteSpace(hh))
            {
                return null;
            }

            try
            {
                // Constructed with true, unlike the false ParserSelector passes for PartyPoker;
                // the instance is local and never stored in any cache.
                var parser = new PartyPokerParser(true);
                StringBuilder hhBuilder = new StringBuilder(hh);
                List<string> strokes = hh.GetStrokes();
                // Text this parser rejects yields null rather than an exception.
                if(!parser.CanParse(hhBuilder, strokes))
                {
                    return null;
                }
                return parser.Parse(hhBuilder, strokes);
            }
            catch (Exception e)
            {
                // The raw text is wrapped into the logged exception, so the warning carries the
                // hand that failed.
                LogSessions.Main.LogExceptionUnique($"in ParsePartyPokerDynamicOrCatch", new HandParsingException(hh, e), level: Gurock.SmartInspect.Level.Warning);
                return null;
            }
        }
    }
}
