/*
 * Holds a named preflop range as one flag per hand number, which HitsHand reads.
 */
using ProtoBuf;
using System;

namespace ZenreVex.Model
{
    [ProtoContract]
    public partial class PreflopRangeGroup
	{
		[ProtoMember(1)] public bool[] PreflopRange;
		[ProtoMember(3)] public string Name;

        public PreflopRangeGroup()
        {
        }

        /// <summary>
        /// A group with no range hits nothing, while a number at or past the array's end throws
        /// instead of returning false.
        /// </summary>
        public bool HitsHand(int handNumber)
		{
			if (PreflopRange == null)
				return false;

			if (PreflopRange.Length <= handNumber)
				throw new InvalidOperationException($"HandNumber {handNumber} out of PreflopRange array with length {PreflopRange.Length}");

			return PreflopRange[handNumber];
		}
	}
}
