/*
 * Holds one player's all-in result: nickname, pocket cards, all-in EV, win chance and CardsNum.
 */
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    public class AllinEvPlayerData
    {
        public string Nickname;
        public PocketCards Cards;
        public double AllinEv;
        public double WinChance;
        public ulong CardsNum;

        /// <summary>
        /// WinChance is printed with a percent sign but not scaled, so an EV of 1.5 and a WinChance
        /// of 42 give "p1 : 1.5; 42%".
        /// </summary>
        public override string ToString()
        {
            return $"{Nickname} : {AllinEv}; {WinChance}%";
        }

    }
}
