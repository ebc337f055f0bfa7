namespace ZenreVex.Config
{
    public partial class PreferedSeatOption
    {
        public PreferedSeatOption()
        {
        }

        public PreferedSeatOption(int tableSize, int preferedSeat)
        {
            TableSize = tableSize;
            PreferedSeat = preferedSeat;
        }
    }
}
