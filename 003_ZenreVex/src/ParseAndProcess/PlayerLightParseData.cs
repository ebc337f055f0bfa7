/*
 * A mutable per-player record: a nickname plus five boolean flags, each false until a caller sets
 * it.
 */
namespace ZenreVex.ParseAndProcess
{
    public class PlayerLightParseData
    {
        public string Nickname { get; set; }

        public bool DidVpip { get; set; } = false;

        public bool DidPfr { get; set; } = false;

        public bool DidLimp { get; set; } = false;

        public bool HadVpipOpp { get; set; } = false;

        public bool HadLimpOpp { get; set; } = false;
    }
}
