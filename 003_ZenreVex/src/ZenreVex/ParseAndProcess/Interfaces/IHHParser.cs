using System.Collections.Generic;
using System.Text;

namespace ZenreVex.ParseAndProcess.Interfaces
{
    /// <summary>
    /// A hand history parser of one room's format (see ParserSelector)
    /// </summary>
    public interface IHHParser
    {
        /// <summary>
        /// Whether the hand history is in this parser's format
        /// </summary>
        bool CanParse(StringBuilder hh, List<string> strokes);

        HandParseResult Parse(StringBuilder hh, List<string> strokes);

        /// <summary>
        /// Reads only the hand's identity (room, game number, date)
        /// </summary>
        HandLightParseResult LightParse(StringBuilder hh, List<string> strokes);

        /// <summary>
        /// A fresh parser of the same kind
        /// </summary>
        IHHParser Clone();
    }
}
