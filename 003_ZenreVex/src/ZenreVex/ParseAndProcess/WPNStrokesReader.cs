/*
 * Reads one player from the current stroke. An optional asterisk and then seven characters are
 * skipped, and the first entry of PlayersSorted whose nickname comes next is taken.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.ParseAndProcess
{
    public class WPNStrokesReader : StrokesReader
    {
        public WPNStrokesReader(List<string> strokes, HandParseResult handParseResult)
            : base(strokes, handParseResult)
        {
        }

        public WPNStrokesReader(List<string> strokes)
            : base(strokes)
        {
        }

        public override PlayerParsedData ReadPlayer()
        {
            if (Current.Next('*'))
                Current.Skip(1);
            Current.Skip(7);

            var player = PlayersSorted.FirstOrDefault(a => Current.Next(a.Nickname));
            // When no nickname matches, ReturnOnStart is called on Current and null goes back to
            // the caller.
            if (player == null)
                Current.ReturnOnStart();
            return player;
        }
    }
}
