/*
 * Turns a bet amount into chip images and groups them into heaps for display. GetChips breaks a
 * value into chips by walking the candidate list in its given order. GetChipHeaps then groups
 * those chips by value into a bounded number of heaps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.Replayer.Chips
{
    public static class ChipHelper
    {
        public static BitmapCache ChipBitmapCache = new BitmapCache();

        /// <summary>
        /// Gets an array of used chips to represent that value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static List<ReplayerChip> GetChips(double value, List<ReplayerChip> possibleChips)
        {
            // Rounding to cents first keeps tiny floating-point excess from changing the
            // whole-chip counts below.
            value = System.Math.Round(value, 2);
            List<ReplayerChip> chips = new List<ReplayerChip>();

            double chipSum = 0;
            double remainingValue = value;
            // The split is greedy in list order, so the list must be sorted largest-first to get
            // the fewest chips. For example, 37.5 with chips 25, 10, 1, 0.5 gives one 25 (12.5
            // left), one 10 (2.5 left), two 1s (0.5 left) and one 0.5. Any remainder smaller than
            // the last chip is dropped.
            foreach(ReplayerChip chip in possibleChips)
            {
                if ((int) (remainingValue/chip.Value) > 0 )
                {
                    // At most 20 chips of any one value are added, even if more would be needed.
                    for (int i = 0, count = (int) (remainingValue/chip.Value); i < count && i < 20; i++)
                    {
                        chips.Add(chip);
                        chipSum += chip.Value;
                        remainingValue -= chip.Value;
                    }
                }
            }

            return chips;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<ReplayerChip>> GetChipHeaps(List<ReplayerChip> chips, int maxHeapCount, int maxChipsInHeap)
        {
            // Heaps follow the order in which each chip value first appears in the list.
            List<double> distinctChips = chips.Distinct(x => x.Value).ToList();

            List<List<ReplayerChip>> chipHeaps = new List<List<ReplayerChip>>();
            for (int i = 0; i < distinctChips.Count; i++)
            {
                if (i < maxHeapCount)
                {
                    // Each value gets its own heap, capped at maxChipsInHeap chips, until
                    // maxHeapCount heaps exist.
                    chipHeaps.Add(chips.Where(x => x.Value.IsAlmostEqual(distinctChips[i], 0.000001)).Take(maxChipsInHeap).ToList());
                }
                else
                {
                    //if we have more types of chips than possible heaps, we add additional chips in the last heap 
                    var lastHeap = chipHeaps.Last();

                    // Values beyond the heap limit top up the last heap until it holds
                    // maxChipsInHeap chips; any remaining chips are not shown.
                    foreach (var chip in chips.Where(x=>x.Value.IsAlmostEqual(distinctChips[i], 0.000001)))
                    {
                        if(lastHeap.Count >= maxChipsInHeap)
                            break;

                        lastHeap.Add(chip);
                    }
                }
            }
            return chipHeaps;
        }
    }
}
