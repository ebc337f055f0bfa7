namespace ZenreVex.DataModel
{
    public partial class Player
    {
        /// <summary>A player without hands yet: empty base stats.</summary>
        public Player()
        {
            BaseStats = new BaseStats();
        }
    }
}
