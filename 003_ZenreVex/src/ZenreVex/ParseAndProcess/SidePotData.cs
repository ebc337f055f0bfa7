/*
 * Describes one side pot: its size, the Pretenders contesting it and the board.
 */
using System.Collections.Generic;
using Common;

namespace ZenreVex.ParseAndProcess
{
    public class SidePotData
    {
        public double PotSize;
        public List<string> Pretenders;
        public string Board;

        /// <summary>
        /// Outputs PotSize, then Pretenders joined with ';'; Board is not included.
        /// </summary>
        public override string ToString()
        {
            return $"{PotSize};{Pretenders.AggregateToStr(";")}";
        }
    }
}
