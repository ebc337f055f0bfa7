/*
 * Rotates a seat number back by an offset and wraps it into 1..tableSize, so seat 2, size 6,
 * offset 3 gives 5.
 */
namespace ZenreVex.Hud.Helpers
{
    public class SeatNmbHelper
    {
        public static int Offset(int initialSeatNmb, int tableSize, int offset)
        {
            int result = initialSeatNmb - offset;
            if (result > tableSize)
                result = result - tableSize;
            else if (result <= 0)
                result = result + tableSize;

            return result;
        }

    }
}
