/*
 * Turns a drag of a resize thumb into a DeltaSize, choosing which of its four values receive the
 * drag shift by the corner or edge the thumb sits on. The pattern is the same on each axis. A
 * near-side thumb (Left or Top) puts the shift in the first pair and its negation in the second
 * pair, and a far-side thumb (Right or Bottom) puts it in the second pair only. A Center alignment
 * leaves that axis at zero.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace ZenreVex.Common {

  public class ResizingHelper {

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static DeltaSize GetShiftDeltaSize(double shiftX, double shiftY, HorizontalAlignment thumbHorizontalAlignment, VerticalAlignment thumbVerticalAlightment) {
      // For the top-left thumb, a drag of (10, 5) gives (10, 5, -10, -5).
      if (thumbHorizontalAlignment == HorizontalAlignment.Left && thumbVerticalAlightment == VerticalAlignment.Top) {
        return new DeltaSize(shiftX, shiftY, -shiftX, -shiftY);
      }

      // Bottom-center moves only vertically, so the horizontal shift is dropped: (10, 5) gives (0,
      // 0, 0, 5).
      if (thumbHorizontalAlignment == HorizontalAlignment.Center && thumbVerticalAlightment == VerticalAlignment.Bottom) {
        return new DeltaSize(0, 0, 0, shiftY);
      }

      if (thumbHorizontalAlignment == HorizontalAlignment.Left && thumbVerticalAlightment == VerticalAlignment.Bottom) {
        return new DeltaSize(shiftX, 0, -shiftX, shiftY);
      }

      if (thumbHorizontalAlignment == HorizontalAlignment.Left && thumbVerticalAlightment == VerticalAlignment.Center) {
        return new DeltaSize(shiftX, 0, -shiftX, 0);
      }

      if (thumbHorizontalAlignment == HorizontalAlignment.Center && thumbVerticalAlightment == VerticalAlignment.Top) {
        return new DeltaSize(0, shiftY, 0, -shiftY);
      }

      if (thumbHorizontalAlignment == HorizontalAlignment.Right && thumbVerticalAlightment == VerticalAlignment.Top) {
        // Top-right mixes both rules: (10, 5) gives (0, 5, 10, -5).
        return new DeltaSize(0, shiftY, shiftX, -shiftY);
      }

      if (thumbHorizontalAlignment == HorizontalAlignment.Right && thumbVerticalAlightment == VerticalAlignment.Center) {
        return new DeltaSize(0, 0, shiftX, 0);
      }

      if (thumbHorizontalAlignment == HorizontalAlignment.Right && thumbVerticalAlightment == VerticalAlignment.Bottom) {
        return new DeltaSize(0, 0, shiftX, shiftY);
      }

      // Center/Center and any Stretch alignment match none of the eight cases and end here.
      throw new ArgumentException("GetShiftDeltaSize");

    }

  }

}
