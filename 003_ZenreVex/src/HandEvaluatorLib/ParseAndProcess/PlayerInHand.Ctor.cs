namespace ZenreVex.ParseAndProcess
{
    public partial class PlayerInHand
    {
        public PlayerInHand()
        {
        }

        public PlayerInHand(string nickname)
        {
            Nickname = nickname;
        }
    }
}
