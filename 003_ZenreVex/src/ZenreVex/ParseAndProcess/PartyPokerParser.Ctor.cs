namespace ZenreVex.ParseAndProcess
{
    public partial class PartyPokerParser
    {
        /// <param name="isDynamic">a hand read while it is played: a hand without a winner yet is not an error</param>
        public PartyPokerParser(bool isDynamic)
        {
            IsDynamic = isDynamic;
        }
    }
}
