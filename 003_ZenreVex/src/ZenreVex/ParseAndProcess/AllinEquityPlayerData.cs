/*
 * Plain record pairing a player's nickname with a win chance.
 */
namespace ZenreVex.ParseAndProcess
{
    public class AllinEquityPlayerData
    {
        public string Nickname;
        public double WinChance;
    }
}
