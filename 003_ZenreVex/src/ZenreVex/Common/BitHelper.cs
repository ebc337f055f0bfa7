/*
 * Packs small unsigned fields and booleans into int or long words at bit positions the caller
 * chooses. GetBits shifts the word down and masks bitCount bits. SetBits clears the field and then
 * ORs the new bits in at startIndex, and Increment reads, adds to and writes back a field through
 * those two. A bool takes one bit and a bool? takes two, with the higher bit marking that a value
 * is present. Callers must keep fields from overlapping.
 */
using Common;
using System;

namespace ZenreVex.Common
{
  public static class BitHelper
  {
    public static int GetBits(this int value, int bitCount, int startIndex = 0)
    {
      // Example: value 0b1101100 with bitCount 3 and startIndex 2 gives 0b11011 & 0b111 = 3.
      return (value >> startIndex) & ((1 << bitCount) - 1);
    }

    public static long GetBits(this long value, int bitCount, int startIndex = 0)
    {
      return (value >> startIndex) & ((1L << bitCount) - 1);
    }

    public static int SetBits(this int value, int bitsToSet, int bitsCount, int startIndex)
    {
      // The int is widened to call the long ClearBits and is cast back. bitsToSet is not masked,
      // so it must fit in bitsCount bits or it sets bits above the field.
      return (int)(ClearBits(value, bitsCount, startIndex) | ((long)bitsToSet << startIndex));
    }

    public static long SetBits(this long value, long bitsToSet, int bitsCount, int startIndex)
    {
      return value.ClearBits(bitsCount, startIndex) | bitsToSet << startIndex;
    }
    public static long ClearBits(this long value, int bitCount, int startIndex)
    {
      return value & ~(((1L << bitCount) - 1) << startIndex);
    }

    public static int PushBits(this int value, int bitsToSet, int bitCount)
    {
      // Shifts the existing bits left by bitCount and ORs the new ones into the freed low bits.
      // Example: 0b101 pushed with 0b11 over 2 bits gives 0b10111.
      return (value << bitCount | bitsToSet);
    }

    public static long Increment(this long value, int bitCount, int startIndex, int delta = 1)
    {
      var currentValue = value.GetBits(bitCount, startIndex);
      // The sum must fit in bitCount bits, since SetBits writes it unmasked.
      var newValue = currentValue + delta;
      return value.SetBits(newValue, bitCount, startIndex);
    }

    #region Boolean values

    /// <summary>
    /// Assume you have bits added in the following order: Long -> isDouble -> isPair : 64 | 3
    /// Then (bits >> 1).GetBoolFromBits() will return you a isDouble value.
    /// </summary>
    public static bool GetBoolFromBits(this int value, int startIndex = 0)
    {
      return ((value.GetBits(1, startIndex) & 1) > 0);
    }

    public static int SetBool(this int bits, int startIndex, bool value)
    {
      return bits.SetBits(value ? 1 : 0, 1, startIndex);
    }

    public static bool GetBoolFromBits(this long value, int startIndex = 0)
    {
      return ((value.GetBits(1, startIndex) & 1) > 0);
    }

    public static long SetBool(this long bits, int startIndex, bool value)
    {
      return bits.SetBits(value ? 1 : 0, 1, startIndex);
    }

    /// <summary>
    /// In this implementation, bool? field always takes two bits: 
    /// the higher one says whether value is not null 
    /// the lower one is a value it self when the higher bit is 1.
    /// </summary>
    public static bool? GetNullableBoolFromBits(this int bits, int startIndex = 0)
    {
      var isNotNull = bits.GetBoolFromBits(startIndex + 1);

      return isNotNull ? (bool?)bits.GetBoolFromBits(startIndex) : null;
    }

    /// <summary>
    /// See <see cref="GetNullableBoolFromBits"/>
    /// </summary>
    public static bool? GetNullableBoolFromBits(this long bits, int startIndex = 0)
    {
      var isNotNull = bits.GetBoolFromBits(startIndex + 1);

      return isNotNull ? (bool?)bits.GetBoolFromBits(startIndex) : null;
    }

    /// <summary>
    /// See <see cref="GetNullableBoolFromBits"/>
    /// </summary>
    public static int SetNullableBool(this int bits, bool? value, int startIndex = 0)
    {
      // Resulting encoding, presence bit then value bit: null is 00, false is 10, true is 11.
      var valueStartShift = bits.SetBits(value.HasValue ? 1 : 0, 1, startIndex + 1);
      return valueStartShift.SetBits(value.HasValue && value.Value ? 1 : 0, 1, startIndex);
    }

    /// <summary>
    /// See <see cref="GetNullableBoolFromBits"/>
    /// </summary>
    public static long SetNullableBool(this long bits, bool? value, int startIndex = 0)
    {
      var valueStartShift = bits.SetBits(value.HasValue ? 1 : 0, 1, startIndex + 1);
      return valueStartShift.SetBits(value.HasValue && value.Value ? 1 : 0, 1, startIndex);
    }

    #endregion

    #region Bit Counting

    public static int GetBitsCount(this int bits, bool bitValue = true)
    {
      var counter = 0;
      // i walks 1, 2, 4 and so on, and stops once it passes bits or overflows to negative, so only
      // positions up to the highest set bit are checked. Example: 10 (1010) gives 2 for either
      // bitValue, and 0 or any negative input gives 0.
      for (int i = 1; i > 0 && i <= bits; i <<= 1)
      {
        if (bitValue)
          counter += (i & bits) > 0 ? 1 : 0;
        else
          counter += (i & bits) > 0 ? 0 : 1;
      }

      return counter;
    }

    #endregion
  }
}
