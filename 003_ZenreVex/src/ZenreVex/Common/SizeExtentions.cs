using System;
using System.Windows;
// ReSharper disable NotResolvedInText

namespace ZenreVex.Common
{
  // ReSharper disable once InconsistentNaming
  //  ReSharper disable once UnusedMember.Global
  public partial class DeltaSize
  {
    public double X;
    public double Y;
    public double Width;
    public double Height;

    /// <summary>
    /// Returns a new instance and leaves this one unchanged.
    /// </summary>
    public DeltaSize GetMultiplied(double multiplier)
    {
      return new DeltaSize(X * multiplier, Y * multiplier, Width * multiplier, Height * multiplier);
    }

    public override string ToString()
    {
      //  ReSharper disable once UseStringInterpolation
      return string.Format("{0},{1}; {2},{3}", X, Y, Width, Height);
    }

    /// <summary>
    /// Returns true if the absolute value of any component is not less than delta.
    /// </summary>
    public bool IsBiggerThan(double delta)
    {
      // The test is inclusive: with delta 2, X = -2 already counts. NaN components never match.
      if (Math.Abs(X) >= delta || Math.Abs(Y) >= delta || Math.Abs(Width) >= delta || Math.Abs(Height) >= delta) return true;

      return false;
    }
  }

  /// <summary>
  /// A structure of <see cref="T:System.Windows.Rect"/> that uses integers.
  /// </summary>
  public struct IntRect
  {
    private int x, y, width, height;

    public int X { get => x; set => x = value; }

    public int Y { get => y; set => y = value; }

    public int Width { get => width; set => width = value; }

    public int Height { get => height; set => height = value; }

    /// <summary>
    /// Computed on each read, not stored, so x 10 and width 5 give 15. Sums past int range wrap
    /// without error.
    /// </summary>
    public int Right => x + width;

    public int Bottom => y + height;

    public IntRect(int x, int y, int width, int height)
    {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }
  }

  /// <summary>
  /// A structure of <see cref="T:System.Windows.Size"/> that uses integers.
  /// </summary>
  public class IntSize
  {
    public int Width;
    public int Height;
  }
}
